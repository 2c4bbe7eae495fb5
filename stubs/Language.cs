// Stand-in for the localisation plug-in: Language.Get gives a key's text in a sheet, read from the
// app's English strings, one key=text file per sheet in Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;

public static class Language
{
	static readonly Dictionary<string, Dictionary<string, string>> sheets = new Dictionary<string, Dictionary<string, string>>();

	public static string Get(string key, string sheet)
	{
		if (!sheets.TryGetValue(sheet, out Dictionary<string, string> texts))
		{
			sheets[sheet] = texts = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", sheet + ".txt")))
			{
				int equals = line.IndexOf('=');
				if (equals > 0) texts[line.Substring(0, equals)] = line.Substring(equals + 1);
			}
		}
		return texts[key];
	}
}
