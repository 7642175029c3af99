/// <summary>
/// Game difficulties.
/// </summary>
public enum GameDifficulty
{
	/// <summary>
	/// Values are implicit (Easy 0, Medium 1, Hard 2), so reordering changes stored values.
	/// </summary>
	Easy,
	Medium,
	Hard
}
