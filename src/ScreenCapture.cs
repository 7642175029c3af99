/*
 * From the component's context menu, saves a screenshot at renderSizeMultiplier times the screen
 * resolution as the first free numbered PNG.
 */
using UnityEngine;
using System.IO;

public class ScreenCapture : MonoBehaviour
{
	[Range(1, 8)]
	public int renderSizeMultiplier = 4;
	
	const string path = "Assets/Screenshots/";
	
	[ContextMenu("TakeScreenshot")]
	void TakeScreenshot ()
	{
		Screenshot();
	}
	
	void Screenshot()
	{
		if(!Directory.Exists(path))
			Directory.CreateDirectory(path);
		
		int screenshotNumber = 0;
		// Numbers run 000.png, 001.png and so on; past 999 the "000" format simply gives more
		// digits.
		string filename = path + screenshotNumber.ToString("000") + ".png";
		while (File.Exists(filename))
		{
			++screenshotNumber;
			filename = path + screenshotNumber.ToString("000") + ".png";
		}
		
		Application.CaptureScreenshot(filename, renderSizeMultiplier);
	}
}
