/*
 * PC save-file descriptor that uses only the base name and type.
 */
using System;

public class PCFileInfo : NORRELIAFileInfo
{
    public PCFileInfo(string fileName, Type type) : base(fileName, type)
    {

    }
}
