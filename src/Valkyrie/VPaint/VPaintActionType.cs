namespace Valkyrie.VPaint
{
	/// <summary>
	/// The types of actons allowed on the canvas.
	/// This is really not that useful, use Color directly to modify colors
	/// </summary>
	public enum VPaintActionType
	{
		/// <summary>
		/// Shifts the hue.
		/// </summary>
		HueShift,
		
		/// <summary>
		/// Modifies saturatin
		/// </summary>
		Saturation,

		/// <summary>
		/// Brightness on the alpha channel only
		/// </summary>
		Brightness,

		/// <summary>
		/// Opacity on the alpha channel only
		/// </summary>
		OpacityAdjustment,

		/// <summary>
		/// Contrast on the alpha channel only
		/// </summary>
		Contrast,

		/// <summary>
		/// Takes the input color and tints it (like a photoshop color overlay)
		/// </summary>
		TintColor
	}
}
