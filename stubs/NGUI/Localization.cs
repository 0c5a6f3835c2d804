// Small replacement for NGUI's Localization: reads the game's own localization file,
// Localization.csv beside the program (a KEY,English header, then one key and its text a line).
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	static Dictionary<string, string> texts;

	/// <summary>The text of the key, or the key itself when the file does not hold it.</summary>
	public static string Get(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv"));
			for (int i = 1; i < lines.Length; i++)
			{
				int comma = lines[i].IndexOf(',');
				if (comma > 0)
					texts[lines[i].Substring(0, comma)] = lines[i].Substring(comma + 1).Replace("\\n", "\n");
			}
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
