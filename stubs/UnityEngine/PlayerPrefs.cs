// Stand-in for UnityEngine.PlayerPrefs: string preferences kept in the file "PlayerPrefs" under
// Application.persistentDataPath, one "key<TAB>value" a line; Save writes them.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs"); }
		}

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					foreach (string line in File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0])
					{
						int tab = line.IndexOf('\t');
						if (tab >= 0)
						{
							prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return prefs;
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Prefs)
			{
				lines.Add(p.Key + "\t" + p.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}

		/// <summary>Forgets what is not saved; the file is read again on next use.</summary>
		internal static void Reset()
		{
			prefs = null;
		}
	}
}
