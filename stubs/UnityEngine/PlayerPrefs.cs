// Stand-in for Unity's PlayerPrefs: ints and strings kept in a text file (one "i|s<TAB>key<TAB>value" a line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object> ();
					if (File.Exists (EngineHost.PlayerPrefsFile)) {
						foreach (string[] fields in File.ReadAllLines (EngineHost.PlayerPrefsFile).Select (l => l.Split ('\t')).Where (f => f.Length == 3)) {
							values [fields [1]] = fields [0] == "i" ? (object)int.Parse (fields [2]) : fields [2];
						}
					}
				}
				return values;
			}
		}

		internal static void Reload () {
			values = null;
		}

		static void Save () {
			File.WriteAllLines (EngineHost.PlayerPrefsFile, Values.Select (p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value));
		}

		public static int GetInt (string key) {
			object value;
			return Values.TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString (string key) {
			object value;
			return Values.TryGetValue (key, out value) && value is string ? (string)value : string.Empty;
		}

		/// <summary>
		/// Each set rewrites the whole file here; Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt (string key, int value) {
			Values [key] = value;
			Save ();
		}

		public static void SetString (string key, string value) {
			Values [key] = value;
			Save ();
		}

		public static void DeleteAll () {
			Values.Clear ();
			Save ();
		}
	}
}
