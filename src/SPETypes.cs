using System;
using System.Collections.Generic;

/// <summary>
/// Maps each SPEType to its behaviour class; the values are named after the classes.
/// </summary>
public static class SPETypes
{
    static readonly Dictionary<SPEType, Type> types = new Dictionary<SPEType, Type>();

    public static Type GetType(SPEType speType)
    {
        Type type;
        if (!types.TryGetValue(speType, out type))
        {
            string name = speType == SPEType.TrailedProjectileProperty ? "TrailProjectileProperty" : speType.ToString();
            type = typeof(SPETypes).Assembly.GetType(name);
            types[speType] = type;
        }
        return type;
    }
}
