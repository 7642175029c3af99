namespace Valkyrie.VPaint
{
	/// <summary>
	/// Used to identify paint objects.
	/// paint objects will typically pass themselves
	/// </summary>
	public interface IVPaintIdentifier
	{
		bool IsEqualTo(IVPaintIdentifier obj);
	}
}
