// Stand-in for UnityEngine's UI core: Canvas, CanvasGroup, RectTransform (anchored layout math), Font, TextAnchor.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

    public class Font : Object { }

    /// <summary>The root of a UI tree (nothing is drawn).</summary>
    public sealed class Canvas : Behaviour
    {
        public bool pixelPerfect { get; set; }
        public Camera worldCamera { get; set; }
        public static void ForceUpdateCanvases() { }
    }

    /// <summary>Alpha and interactability shared by the UI elements below it.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool interactable { get; set; } = true;
    }

    /// <summary>A Transform laid out in its parent's rectangle by anchors, pivot and size.</summary>
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f), m_SizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin { get { return m_AnchorMin; } set { Keep(() => m_AnchorMin = value); } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { Keep(() => m_AnchorMax = value); } }
        public Vector2 pivot { get { return m_Pivot; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

        // Anchors and pivot change where the rect sits; its anchored position stays.
        void Keep(System.Action change)
        {
            Vector2 p = anchoredPosition;
            change();
            anchoredPosition = p;
        }

        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);

        Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 a = new Vector2(Mathf.Lerp(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), Mathf.Lerp(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
                return new Vector2(pr.x + pr.width * a.x, pr.y + pr.height * a.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get { Vector3 l = localPosition; return new Vector2(l.x, l.y) - AnchorReference; }
            set { Vector2 r = AnchorReference + value; localPosition = new Vector3(r.x, r.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 size = m_SizeDelta + new Vector2(pr.width * (m_AnchorMax.x - m_AnchorMin.x), pr.height * (m_AnchorMax.y - m_AnchorMin.y));
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect pr = ParentRect;
            int i = (int)axis;
            Vector2 s = m_SizeDelta;
            if (i == 0) s.x = size - pr.width * (m_AnchorMax.x - m_AnchorMin.x);
            else s.y = size - pr.height * (m_AnchorMax.y - m_AnchorMin.y);
            m_SizeDelta = s;
        }

        /// <summary>Takes the place of the GameObject's Transform, as adding a RectTransform does in Unity.</summary>
        internal void TakePlaceOf(Transform old)
        {
            GameObject g = old.gameObject;
            gameObject = g;
            Transform p = old.parent;
            if (p != null) { SetParent(p, false); SetSiblingIndex(old.GetSiblingIndex()); }
            old.DetachFromParent();
            g.components[0] = this;
            localPosition = old.localPosition; localRotation = old.localRotation; localScale = old.localScale;
            foreach (var child in new List<Transform>(old.children)) { child.DetachFromParent(); child.SetParent(this, false); }
            old.destroyed = true;
        }

        internal void CopyLayout(RectTransform from)
        {
            m_AnchorMin = from.m_AnchorMin; m_AnchorMax = from.m_AnchorMax; m_Pivot = from.m_Pivot; m_SizeDelta = from.m_SizeDelta;
        }
    }
}
