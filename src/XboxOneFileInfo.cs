/*
 * Xbox One save-file descriptor that carries only the base name and type.
 */
using System;

public class XboxOneFileInfo : NORRELIAFileInfo
{
    public XboxOneFileInfo(string fileName, Type type) : base(fileName, type)
    {

    }
}
