using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Strings from the current language's table, and sprites from Resources/language/.
/// </summary>
public class Localization
{
	public static string language = "English";

	static Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>> {
		{ "English", new Dictionary<string, string> { { "level", "Level" } } }
	};

	public static string getLocalizedString (string key)
	{
		return tables[language][key];
	}

	public static Sprite getLocalizedSprite (string name)
	{
		return Resources.Load<Sprite> (language + "/" + name);
	}
}
