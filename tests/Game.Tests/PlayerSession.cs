using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game as a new run of the Player would, with its save in a new folder, and types commands at it.
/// The game's static state (singletons, instances, events) is cleared first, as a new process would have it.
/// </summary>
public static class PlayerSession
{
	public static void Start()
	{
		Start(Directory.CreateTempSubdirectory().FullName);
	}

	/// <summary>A new run on the save in that folder.</summary>
	public static void Start(string saveFolder)
	{
		Engine.Reset();
		foreach (Type t in typeof(SystemControl).Assembly.GetTypes())
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.IsLiteral || f.IsInitOnly || t.IsGenericTypeDefinition)
				{
					continue;
				}
				object v = f.GetValue(null);
				if (v is IList && !(v is Array))
				{
					((IList)v).Clear();
				}
				else if (v is IDictionary)
				{
					((IDictionary)v).Clear();
				}
				else if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)
					|| (f.FieldType.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType()))
					|| (f.FieldType.Assembly == t.Assembly && f.FieldType.IsClass))
				{
					f.SetValue(null, null);
				}
			}
		}
		Application.persistentDataPath = saveFolder;
		Program.Start();
	}

	/// <summary>Types the commands one by one; returns what the last one printed.</summary>
	public static string Do(params string[] commands)
	{
		string said = "";
		foreach (string c in commands)
		{
			said = Program.Command(c);
		}
		return said;
	}
}
