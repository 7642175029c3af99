using UnityEngine;

namespace Altatia.VFX
{
	/// <summary>
	/// Floating digit display of the scan effect, placed and shown by PlayerScanEffect.
	/// </summary>
	public class DroneScanDigits : MonoBehaviour
	{
	}
}
