/*
 * Serializable entry pairing a sequence type and integer id with a location tag.
 */
using System;

[Serializable]
public class IGSProperties
{
    public GameSequenceType gameSequenceType;
    public int enumId;
    public string igsLocationTag;
}
