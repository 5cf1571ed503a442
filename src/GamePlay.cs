public enum OtherVersion { none, candybombs_amazon }

public enum AndroidVersion { none, googleplay }

/// <summary>
/// The build's flavour, which the menus check.
/// </summary>
public class GamePlay
{
	public static OtherVersion otherversion;
	public static AndroidVersion androidversion;
	public static bool isConsole;
}
