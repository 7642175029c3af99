using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Save back end of this desktop build: each file lives under Application.persistentDataPath. A
/// type with an XmlRoot (the settings) goes through the XML codec, any other (ISerializable save
/// data) through the binary one.
/// </summary>
public class SaveManager : UnitySingleton<SaveManager>
{
    private FileInfoFactory _fileFactory;

    public FileInfoFactory FileFactory
    {
        get
        {
            if (_fileFactory == null)
            {
                _fileFactory = new PCFileInfoFactory();
            }
            return _fileFactory;
        }
    }

    public override bool IsDontDestroyOnLoad()
    {
        return true;
    }

    private static string PathOf(NORRELIAFileInfo file)
    {
        return Path.Combine(Application.persistentDataPath, file._fileName);
    }

    private static bool IsXml(Type type)
    {
        return type.IsDefined(typeof(XmlRootAttribute), false);
    }

    public bool Exist(NORRELIAFileInfo file)
    {
        return File.Exists(PathOf(file));
    }

    /// <summary>
    /// Reads the file and hands the object to LoadedCallback: null when it could not be read.
    /// </summary>
    public void Load(NORRELIAFileInfo file)
    {
        string path = PathOf(file);
        object data = IsXml(file._type) ? SerializationHelper.XMLDeserialize(path, file._type) : SerializationHelper.DecryptAndDeserializeNoCrypting(path);
        file._data = file._type.IsInstanceOfType(data) ? data : null;
        if (file.LoadedCallback != null)
        {
            file.LoadedCallback(file._data);
        }
    }

    public void Save(NORRELIAFileInfo file)
    {
        string path = PathOf(file);
        bool saved = true;
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (IsXml(file._type))
            {
                SerializationHelper.XMLSerialize(path, file._data);
            }
            else
            {
                SerializationHelper.EncryptAndSerializeNoCrypting(path, file._data);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Save " + path + " Exception " + e);
            saved = false;
        }
        if (file.SavedCallback != null)
        {
            file.SavedCallback(saved && File.Exists(path));
        }
    }
}
