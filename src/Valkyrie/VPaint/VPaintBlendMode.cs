namespace Valkyrie.VPaint
{
	/// <summary>
	/// Determines how the current color will be blended onto the
	/// current layer. use this setting to to get simple layer effects
	/// </summary>
	public enum VPaintBlendMode
	{
		/// <summary>
		/// old pixel color is simply overriden by new color (layer effect == paste)
		/// </summary>
		Opaque,

		/// <summary>
		/// old pixel is added with the new pixel (layer effect == shine)
		/// </summary>
		Additive,

		/// <summary>
		/// old pixel is multiplied by the new pixel (layer effect == adjusting lighting)
		/// </summary>
		Multiply,

		/// <summary>
		/// computes basic overlay of old and new pixels (layer effect == overlay)
		/// </summary>
		Overlay
	}
}
