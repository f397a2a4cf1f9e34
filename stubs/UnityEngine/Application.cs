// Stand-in for UnityEngine.Application, Debug, Resources and TextAsset: paths and resources of this machine.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string persistentPath;
		static string assetsPath;

		/// <summary>A folder of this machine; the host or a test may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (persistentPath == null)
				{
					persistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
				}
				Directory.CreateDirectory(persistentPath);
				return persistentPath;
			}
			set { persistentPath = value; }
		}

		/// <summary>The project's Assets folder, found upward from the working folder or the program's.</summary>
		public static string dataPath
		{
			get
			{
				if (assetsPath == null)
				{
					assetsPath = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory) ?? "Assets";
				}
				return assetsPath;
			}
			set { assetsPath = value; }
		}

		static string FindAssets(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "Assets");
				if (Directory.Exists(p))
				{
					return p;
				}
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class TextAsset : Object
	{
		byte[] data;

		public TextAsset(byte[] data)
		{
			this.data = data;
		}

		public byte[] bytes { get { return data; } }

		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
	}

	public static class Resources
	{
		/// <summary>Application.dataPath/Resources/path.* as a TextAsset; null when there is no such file.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(dir))
			{
				return null;
			}
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
			{
				TextAsset t = new TextAsset(File.ReadAllBytes(f));
				t.name = Path.GetFileName(path);
				return t;
			}
			return null;
		}

		/// <summary>Only text resources exist here: art asked for by type stays blank (null).</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			return systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) ? Load(path) : null;
		}
	}
}
