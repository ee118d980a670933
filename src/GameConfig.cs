/// <summary>
/// Values the game's loops and counters start from: the first index and the unit step.
/// </summary>
[System.Serializable]
public class GameConfig {
	public int _iStartValue = 0;
	public int _iDefIntVal = 1;
}
