// Stand-in for Unity's PlayerPrefs: strings and ints kept in PlayerPrefs.json in
// Application.persistentDataPath, read on first use and written by Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		public static string GetString(string key)
		{
			JsonElement value;
			return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : "";
		}

		public static void SetString(string key, string value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
		}

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement value;
			return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
		}

		/// <summary>
		/// Only Save writes the file. Unity also writes preferences when the application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
