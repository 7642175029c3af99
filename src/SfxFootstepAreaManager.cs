/*
 * Keeps, for each game object, the footstep areas it is inside, in entry order, with the most
 * recent one as its current surface. EnterArea adds an area and ExitArea removes one. Callbacks
 * registered for that object receive the new current surface when entering, or when leaving the
 * top area. GetCurrentSurface reads the top entry without notifying.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SfxFootstepAreaManager : UnitySingleton<SfxFootstepAreaManager>
{
    /// <summary>
    /// The last element of each list is the current surface; a list stays in the dictionary after
    /// it empties.
    /// </summary>
    private Dictionary<GameObject, List<SfxFootstepArea>> _surfaces = new Dictionary<GameObject, List<SfxFootstepArea>>();

    private Dictionary<GameObject, Action<SfxFootstepArea>> SurfaceChanged = new Dictionary<GameObject, Action<SfxFootstepArea>>();

    public void AddSurfaceChangedListener(GameObject source, Action<SfxFootstepArea> callback)
    {
        if (!SurfaceChanged.ContainsKey(source))
        {
            SurfaceChanged.Add(source, callback);
        }
        else
        {
            // A second listener for the same source is chained onto the first, so both run on each
            // change.
            SurfaceChanged[source] = (Action<SfxFootstepArea>)Delegate.Combine(SurfaceChanged[source], callback);
        }
    }

    public void RemoveSurfaceChangedListener(GameObject source, Action<SfxFootstepArea> callback)
    {
        if (source != null && SurfaceChanged.ContainsKey(source))
        {
            // Removing the only callback leaves a null entry, which both invoke sites check for.
            SurfaceChanged[source] = (Action<SfxFootstepArea>)Delegate.Remove(SurfaceChanged[source], callback);
        }
    }

    public void EnterArea(GameObject source, SfxFootstepArea area)
    {
        if (!_surfaces.ContainsKey(source))
        {
            _surfaces.Add(source, new List<SfxFootstepArea>());
        }
        List<SfxFootstepArea> list = _surfaces[source];
        list.Add(area);
        if (SurfaceChanged.ContainsKey(source) && SurfaceChanged[source] != null)
        {
            SurfaceChanged[source](area);
        }
    }

    public void ExitArea(GameObject source, SfxFootstepArea area)
    {
        if (_surfaces.ContainsKey(source))
        {
            List<SfxFootstepArea> list = _surfaces[source];
            if (list.Contains(area))
            {
                // The callback runs before removal, so Count - 2 still indexes the area beneath;
                // with [A, B], exiting B reports A, while exiting A reports nothing.
                if (list[list.Count - 1] == area && SurfaceChanged.ContainsKey(source) && SurfaceChanged[source] != null)
                {
                    if (list.Count > 1)
                    {
                        SurfaceChanged[source](list[list.Count - 2]);
                    }
                    else
                    {
                        SurfaceChanged[source](null);
                    }
                }
                // With duplicate entries, only the first occurrence is removed.
                list.Remove(area);
            }
        }
    }

    public SfxFootstepArea GetCurrentSurface(GameObject source)
    {
        if (_surfaces.ContainsKey(source))
        {
            List<SfxFootstepArea> list = _surfaces[source];
            if (list.Count > 0)
            {
                return list[list.Count - 1];
            }
        }
        return null;
    }
}
