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
					persistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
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

		/// <summary>This machine's platform: never Android.</summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		/// <summary>The host's scene loader builds the scene at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(name);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Engine.RequestLevel(levelName);
			return new AsyncOperation();
		}

		/// <summary>Ends the host's frame loop.</summary>
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}

		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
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

	public enum RuntimePlatform
	{
		Android,
		LinuxPlayer
	}

	public sealed class AsyncOperation
	{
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
