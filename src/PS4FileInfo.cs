/*
 * PS4 save descriptor that adds a directory, a size in kilobytes, and the title, subtitle and
 * description shown for the save.
 */
using System;

public class PS4FileInfo : NORRELIAFileInfo
{
	public string _dirName;
	public int _sizeKb;
	public string _title;
	public string _subtitle;
	public string _desc;

	public PS4FileInfo(string dirName, string fileName, Type type, int sizeKb, string title, string subtitle, string desc) : base(fileName, type)
	{
		_dirName = dirName;
		_sizeKb = sizeKb;
		_title = title;
		_subtitle = subtitle;
		_desc = desc;
	}
}
