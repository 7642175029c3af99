/*
 * Input module that makes the base module's selection clearing public, as the adapter needs.
 */
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TGBInputModule : InControlInputModule
{
    public TGBInputModule()
    {
        
    }

    public void ClearAll()
    {
        ClearSelection();
    }
}
