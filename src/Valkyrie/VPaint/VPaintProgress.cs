namespace Valkyrie.VPaint
{
	/// <summary>
	/// Used to report progress on a vpaint texture
	/// </summary>
	public struct VPaintProgress 
	{
		/// <summary>
		/// The progress 
		/// </summary>
		public float progress;

		/// <summary>
		/// optional message for progress
		/// </summary>
		public string message;
	}
}
