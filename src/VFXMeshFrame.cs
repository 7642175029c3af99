/*
 * Flipbook of child GameObjects: Simulate shows exactly one mesh for the given time and hides all
 * the others. When the list is empty it is filled from the direct children, and those children
 * start inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class VFXMeshFrame : MonoBehaviour {

    public float duration;


    public List<GameObject> meshes = new List<GameObject>();

    void Awake()
    {
        if (meshes.Count < 1)
        {
            GetMeshes();
        }
    }

    void GetMeshes()
    {
        foreach (Transform t in transform)
        {
            meshes.Add(t.gameObject);
        }
        foreach (GameObject go in meshes)
        {
            go.SetActive(false);
        }
    }

    public void Play()
    {
    }

    public void Stop()
    {
        if (meshes.Count < 1)
        {
            GetMeshes();
        }

        foreach (GameObject go in meshes)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Updates the VFX
    /// </summary>
    public void Simulate(float time)
    {
        if (meshes.Count < 1)
        {
            GetMeshes();
        }

        foreach (GameObject go in meshes)
        {
            go.SetActive(false);
        }

        // Once time passes duration, no mesh stays visible.
        if (time > duration)
        {
            return;
        }

        // Each mesh gets duration/count seconds: with duration 1 and 4 meshes, time 0.6 gives
        // index 2, and a time of exactly 1 gives 4, which the modulo wraps to 0.
        int meshIndex = (int)(time / (duration / meshes.Count));
        meshIndex %= meshes.Count;

        meshes[meshIndex].SetActive(true);
    }
}
