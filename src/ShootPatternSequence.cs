/// <summary>
/// Holds one pattern, how many times to fire it, and the seconds between shots.
/// </summary>
[System.Serializable]
public struct ShootPatternSequence {
	[ShootPatternInfoAttribute]
	public ShootPatternInfo shootPattern;
	public int playCount;
	public float gapTime;
	
	public ShootPatternSequence(ShootPatternInfo shootPattern, int playCount, float gapTime){
		this.shootPattern = shootPattern;
		this.playCount = playCount;
		this.gapTime = gapTime;
	}
	
}
