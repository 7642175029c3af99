// Stand-in for the deferred decals sample: decal components and the system that lists them for the renderer.
using System.Collections.Generic;
using UnityEngine;

public class Decal : MonoBehaviour
{
    public enum Kind { DiffuseOnly, NormalsOnly, Both }

    public Kind m_Kind;
    public Material m_Material;
    public bool visible = true;

    void OnEnable() => DeferredDecalSystem.instance.Add(this);
    void OnDisable() => DeferredDecalSystem.instance.Remove(this);
}

public class DeferredDecalSystem
{
    static DeferredDecalSystem system;
    static DeferredDecalSystem() { Engine.ResetHooks += () => system = null; }
    public static DeferredDecalSystem instance => system ?? (system = new DeferredDecalSystem());

    public readonly HashSet<Decal> m_DecalsDiffuse = new HashSet<Decal>();
    public readonly HashSet<Decal> m_DecalsNormals = new HashSet<Decal>();
    public readonly HashSet<Decal> m_DecalsBoth = new HashSet<Decal>();

    /// <summary>Set when the decal lists change, so the renderer rebuilds its command buffer.</summary>
    public bool shouldUpdateCommandBuffer;

    HashSet<Decal> ListOf(Decal d) => d.m_Kind == Decal.Kind.DiffuseOnly ? m_DecalsDiffuse : d.m_Kind == Decal.Kind.NormalsOnly ? m_DecalsNormals : m_DecalsBoth;

    public void Add(Decal d) { Remove(d); ListOf(d).Add(d); shouldUpdateCommandBuffer = true; }

    public void Remove(Decal d)
    {
        shouldUpdateCommandBuffer |= m_DecalsDiffuse.Remove(d) | m_DecalsNormals.Remove(d) | m_DecalsBoth.Remove(d);
    }
}
