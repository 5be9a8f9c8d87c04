// Stand-in for the localization package: it keeps the language chosen.
public static class Language
{
	public static string current = "";
	public static void SwitchLanguage(string code) { current = code; }
}
