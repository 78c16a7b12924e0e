/// <summary>
/// Game-wide constants.
/// </summary>
public static class MyApplication
{
	/// <summary>
	/// Level mode has two pages of 18 levels.
	/// </summary>
	public static int levelCount = 36;
}
