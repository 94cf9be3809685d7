// Stand-in for Unity's Resources: Load reads the file of that name, whatever its extension, from
// the Resources folder beside the program, as a TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0)
			{
				return null;
			}
			TextAsset asset = new TextAsset(File.ReadAllText(files[0]));
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}
