// Stand-in for UnityEngine.UI: graphics (colour, material, sprite and text kept; nothing drawn), selectables with navigation, button, toggle, slider, scrollbar and layout settings.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
        Transform transform { get; }
        void LayoutComplete();
        void GraphicUpdateComplete();
        bool IsDestroyed();
    }

    /// <summary>The mesh a graphic fills (nothing is drawn here).</summary>
    public class VertexHelper
    {
        public void Clear() { }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetAllDirty() { SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>
        /// Does nothing in this stub, so no graphic is ever rebuilt; Unity's Graphic registers
        /// itself with the CanvasUpdateRegistry here so that the next canvas update rebuilds it.
        /// </summary>
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
    }

    public class Text : Graphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }

        // Laid out as a fixed-pitch font, wrapped to the rect's width: half the font size a character, one font size a line.
        internal float preferredHeight
        {
            get
            {
                var rt = rectTransform;
                long perLine = rt != null && rt.rect.width > 0f ? Mathf.Max(1, (int)(rt.rect.width / (fontSize * 0.5f))) : int.MaxValue;
                long lines = 0;
                foreach (var line in m_Text.Split('\n')) lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
                return lines * fontSize;
            }
        }
    }

    public class Image : Graphic
    {
        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : Graphic { }

    [Serializable]
    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        [SerializeField] Mode m_Mode;
        [SerializeField] Selectable m_SelectOnUp, m_SelectOnDown, m_SelectOnLeft, m_SelectOnRight;
        public Mode mode { get { return m_Mode; } set { m_Mode = value; } }
        public Selectable selectOnUp { get { return m_SelectOnUp; } set { m_SelectOnUp = value; } }
        public Selectable selectOnDown { get { return m_SelectOnDown; } set { m_SelectOnDown = value; } }
        public Selectable selectOnLeft { get { return m_SelectOnLeft; } set { m_SelectOnLeft = value; } }
        public Selectable selectOnRight { get { return m_SelectOnRight; } set { m_SelectOnRight = value; } }
        public static Navigation defaultNavigation => new Navigation { m_Mode = Mode.Automatic };
    }

    /// <summary>An element the event system can select and navigate between.</summary>
    public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        static readonly List<Selectable> s_Selectables = new List<Selectable>();
        static Selectable() { Engine.ResetHooks += () => s_Selectables.Clear(); }

        [SerializeField] Navigation m_Navigation = Navigation.defaultNavigation;
        [SerializeField] bool m_Interactable = true;

        public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
        public Animator animator => GetComponent<Animator>();
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                m_Interactable = value;
                if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                    EventSystem.current.SetSelectedGameObject(null);
            }
        }

        /// <summary>Interactable, and no enabled CanvasGroup above it forbids it.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            foreach (var g in GetComponentsInParent<CanvasGroup>())
                if (g.enabled && !g.interactable) return false;
            return true;
        }

        protected override void OnEnable() { base.OnEnable(); s_Selectables.Add(this); }
        protected override void OnDisable() { s_Selectables.Remove(this); base.OnDisable(); }

        // The nearest enabled, interactable selectable whose position lies in the direction.
        Selectable FindSelectable(Vector3 dir)
        {
            // This stub measures from each transform's position, where Unity's Selectable measures
            // from points on the edges of the rects, so neighbours can be ranked differently.
            Vector3 pos = transform.position;
            Selectable best = null;
            float bestScore = 0f;
            foreach (var sel in s_Selectables)
            {
                if (sel == this || sel == null || !sel.IsInteractable() || sel.navigation.mode == Navigation.Mode.None) continue;
                Vector3 v = sel.transform.position - pos;
                float dot = Vector3.Dot(dir, v);
                if (dot <= 0f) continue;
                float score = dot / v.sqrMagnitude;
                if (score > bestScore) { bestScore = score; best = sel; }
            }
            return best;
        }

        Selectable FindOn(Selectable explicitTarget, Vector3 dir, bool horizontal)
        {
            var mode = m_Navigation.mode;
            if (mode == Navigation.Mode.Explicit) return explicitTarget;
            if (mode == Navigation.Mode.Automatic || mode == (horizontal ? Navigation.Mode.Horizontal : Navigation.Mode.Vertical))
                return FindSelectable(transform.rotation * dir);
            return null;
        }

        public virtual Selectable FindSelectableOnLeft() => FindOn(m_Navigation.selectOnLeft, Vector3.left, true);
        public virtual Selectable FindSelectableOnRight() => FindOn(m_Navigation.selectOnRight, Vector3.right, true);
        public virtual Selectable FindSelectableOnUp() => FindOn(m_Navigation.selectOnUp, Vector3.up, false);
        public virtual Selectable FindSelectableOnDown() => FindOn(m_Navigation.selectOnDown, Vector3.down, false);

        /// <summary>A move selects the neighbour found in its direction, if any.</summary>
        public virtual void OnMove(AxisEventData eventData)
        {
            Selectable sel = null;
            switch (eventData.moveDir)
            {
                case MoveDirection.Right: sel = FindSelectableOnRight(); break;
                case MoveDirection.Up: sel = FindSelectableOnUp(); break;
                case MoveDirection.Left: sel = FindSelectableOnLeft(); break;
                case MoveDirection.Down: sel = FindSelectableOnDown(); break;
            }
            if (sel != null && sel.IsActive()) eventData.selectedObject = sel.gameObject;
        }

        /// <summary>A press selects it (when it takes part in navigation).</summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // Any pointer button selects here, whereas Unity's Selectable returns at once unless
            // the press is the left button.
            if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
        }

        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }

        public virtual void Select()
        {
            if (EventSystem.current == null || EventSystem.current.alreadySelecting) return;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } }

        void Press()
        {
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }

        /// <summary>
        /// Any button clicks here, whereas Unity's Button presses only on the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) => Press();
        public virtual void OnSubmit(BaseEventData eventData) => Press();
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Setting a new value raises onValueChanged.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }

        void InternalToggle()
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }

        /// <summary>
        /// Any button toggles here, whereas Unity's Toggle flips only on a left-button click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) => InternalToggle();
        public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }
        public virtual float value { get { return m_Value; } set { Set(value); } }
        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, m_Value); }
            set { Set(Mathf.Lerp(m_MinValue, m_MaxValue, value)); }
        }

        /// <summary>Clamps (and rounds) the value; a new value raises onValueChanged.</summary>
        void Set(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }

        /// <summary>Left and right change the value by a step (a tenth of the range, or 1 for whole numbers); up and down navigate.</summary>
        public override void OnMove(AxisEventData eventData)
        {
            MoveDirection d = eventData.moveDir;
            if (!IsActive() || !IsInteractable() || (d != MoveDirection.Left && d != MoveDirection.Right)) { base.OnMove(eventData); return; }
            float step = m_WholeNumbers ? 1f : (m_MaxValue - m_MinValue) * 0.1f;
            Set(m_Value + (d == MoveDirection.Right ? step : -step));
        }
    }

    public class Scrollbar : Selectable
    {
        float m_Value, m_Size = 0.2f;
        public int numberOfSteps { get; set; }
        public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }
        public float value
        {
            get { return numberOfSteps > 1 ? Mathf.Round(m_Value * (numberOfSteps - 1)) / (numberOfSteps - 1) : m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] RectOffset m_Padding = new RectOffset();
        public RectOffset padding { get { return m_Padding; } }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }

        // The layout pass: the active children in their cells, one under the other, so that navigation finds them by position.
        void LateUpdate()
        {
            int row = 0;
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) child.localPosition = new Vector3(padding.left, -(padding.top + row++ * (cellSize.y + spacing.y)), 0f);
        }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }
        public FitMode verticalFit { get; set; }

        /// <summary>Sizes the rect's height to the preferred height of the Text beside it (a minimum size is zero).</summary>
        public virtual void SetLayoutVertical()
        {
            var rt = transform as RectTransform;
            if (verticalFit == FitMode.Unconstrained || rt == null) return;
            var text = GetComponent<Text>();
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, verticalFit == FitMode.PreferredSize && text != null ? text.preferredHeight : 0f);
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        /// <summary>
        /// These are settings only: nothing in this stub applies a scale factor to the canvas,
        /// which Unity's scaler works out and applies as it updates.
        /// </summary>
        public ScaleMode uiScaleMode { get; set; }
        public ScreenMatchMode screenMatchMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public float matchWidthOrHeight { get; set; }
    }
}
