/*
 * Assigns a fixed sorting order to a chosen renderer, on Start and continuously in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RendererSortingOrderTweaker : MonoBehaviour
{
    public Renderer m_renderer;
    public int sortingOrder;

    void Start()
    {
        Tweak();
    }

    void Update()
    {
        // In play mode the order is set only once in Start, so later changes to sortingOrder are
        // not applied.
        if (Application.isPlaying) return;

        Tweak();
    }

    void Tweak()
    {
        if (m_renderer == null) return;

        m_renderer.sortingOrder = sortingOrder;
    }
}
