/*
 * Base descriptor for one save file: its name, the loaded data object, the expected data type, and
 * callbacks that report load, delete and save results.
 */
using System;

public abstract class NORRELIAFileInfo
{
	public string _fileName;
	public object _data;

	public Action<object> LoadedCallback;
	public Action<bool> DeletedCallback;
	public Action<bool> SavedCallback;

	public Type _type;

	public NORRELIAFileInfo(string fileName, Type type)
	{
		_fileName = fileName;
		_type = type;
	}
}
