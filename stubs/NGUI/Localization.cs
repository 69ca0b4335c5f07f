// Stand-in for NGUI's Localization: texts from Resources/Localization.txt, one "KEY,text" a line.
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			string file = Path.Combine(UnityEngine.Resources.root, "Localization.txt");
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int comma = line.IndexOf(',');
					if (comma > 0) texts[line.Substring(0, comma)] = line.Substring(comma + 1);
				}
		}
		return texts.TryGetValue(key, out string text) ? text : key;
	}
}
