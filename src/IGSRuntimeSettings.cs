/*
 * Asset holding a list of IGSProperties entries. GetIGSProperties returns the first entry whose
 * type and enumId both match, or null when none match or the list is null.
 */
using System.Collections.Generic;
using UnityEngine;

public class IGSRuntimeSettings : ScriptableObject
{
    [SerializeField] public List<IGSProperties> igsSettings;

    public IGSProperties GetIGSProperties(GameSequenceType igsType, int enumInt)
    {
        IGSProperties igsProperties = null;

        if(igsSettings != null)
        {
            foreach(IGSProperties properties in igsSettings)
            {
                if(properties.gameSequenceType == igsType && properties.enumId == enumInt)
                {
                    igsProperties = properties;
                    break;
                }
            }
        }

        return igsProperties;
    }
}
