namespace Valkyrie.VPaint
{
	/// <summary>
	/// Used to report progress on a multi-layer vpaint texture
	/// </summary>
	public struct VPaintLayerProgress 
	{
		/// <summary>
		/// The progress 
		/// </summary>
		public float progress;

		/// <summary>
		/// message for progress
		/// </summary>
		public string message;

		/// <summary>
		/// OPTIONAL if the task is done a result is generated
		/// </summary>
		public VPaintLayer result;
	}
}
