/// <summary>
/// The level chosen on the level select screen, shared by the preview, the game and the game over
/// screen.
/// </summary>
public static class TmpData {
	public static int _iLevelId;
	public static string _sLevelPath;
}
