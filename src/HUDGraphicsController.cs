/*
 * Drives the on-screen HUD for the player character (MC) and an opponent (NPC): life and heal
 * bars, phase slots, counters, a timer and the background glow. Each panel is a serializable plain
 * class set up in the inspector and holds no MonoBehaviour of its own, so any coroutine a panel
 * builds, such as the glow blink, is started, stopped and tracked by this component. On Awake the
 * phase slots are sized and each panel clones its bar materials, so later shader writes touch only
 * this HUD's copies. Other scripts then push normalized values (0 to 1) through the panels'
 * setters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HUDGraphicsController : MonoBehaviour
{
    public MCPanel mc;
    public NPCPanel npc;
    public CountersPanel counters;
    public TimerPanel timer;

    private void OnDisable()
    {
        // Stops any glow blink still running. The panel's glowBlinkCR still holds the stopped
        // enumerator, and the next blink call stops it again before replacing it.
        StopAllCoroutines();
    }

    private void Awake()
    {
        // These phase counts are only initial; HUDMcLifeBarHandler calls InitPhasesCount again for
        // the MC with the player's credit count once the player is known.
        mc.phases.InitPhasesCount(3);
        mc.InitGraphics();
        npc.phases.InitPhasesCount(5);
        npc.InitGraphics();
    }

    public void MC_GlowBlink(Color color, float delayDuration, float fadeDuration)
    {
        // A second blink restarts from full intensity instead of running alongside the first. Two
        // coroutines would otherwise both write the glow colour every frame.
        if (mc.glowBlinkCR != null)
        {
            StopCoroutine(mc.glowBlinkCR);
        }

        // The enumerator is kept so that the next call can stop it. The panel cannot start it
        // because it is not a MonoBehaviour.
        mc.glowBlinkCR = mc.CR_GlowBlink(color, delayDuration, fadeDuration);
        StartCoroutine(mc.glowBlinkCR);
    }

    public void NPC_GlowBlink(Color color, float delayDuration, float fadeDuration)
    {
        if (npc.glowBlinkCR != null)
        {
            StopCoroutine(npc.glowBlinkCR);
        }

        npc.glowBlinkCR = npc.CR_GlowBlink(color, delayDuration, fadeDuration);
        StartCoroutine(npc.glowBlinkCR);
    }

    [System.Serializable]
    public class CharacterPanel
    {
        public CanvasGroup canvas;

        public Material lifeMaterial { get; private set; }

        public Material healMaterial { get; private set; }

        public PhasesPanel phases;

        public Image backgroundGlow;

        private Color defaultBackgroundGlowColor;

        public IEnumerator glowBlinkCR;

        public virtual void InitGraphics()
        {
            defaultBackgroundGlowColor = backgroundGlow.color;
        }

        public virtual void InitLifeMaterialFrom(Material refMaterial)
        {
            // The clone is named with "_instance" so that it can be told apart from the template
            // in the inspector. Every image later given this material shares it, so one scanline
            // setting changes all of them at once.
            lifeMaterial = new Material(refMaterial);
            lifeMaterial.name = refMaterial.name + "_instance";
        }

        public virtual void InitHealMaterialFrom(Material refMaterial)
        {
            healMaterial = new Material(refMaterial);
            healMaterial.name = refMaterial.name + "_instance";
        }


        public void SetLifeMaterialScanOffset(float value = 0.5f)
        {
            lifeMaterial.SetFloat("_ScanlinesOffset", value);
        }

        public void SetLifeMaterialScanSpeed(float value = -5f)
        {
            lifeMaterial.SetFloat("_ScanlinesSpeed", value);
        }

        public void SetLifeMaterialScanColor(Color value)
        {
            lifeMaterial.SetColor("_ScanlinesColor", value);
        }

        public void SetHealMaterialScanOffset(float value = 0.5f)
        {
            healMaterial.SetFloat("_ScanlinesOffset", value);
        }

        public void SetHealMaterialScanSpeed(float value = -5f)
        {
            healMaterial.SetFloat("_ScanlinesSpeed", value);
        }

        public void SetHealMaterialScanColor(Color value)
        {
            healMaterial.SetColor("_ScanlinesColor", value);
        }

        public void SetBackgroundGlowColor(Color color, float lerp)
        {
            // At lerp 1 the glow is the given colour, and at 0 it is back to the captured default.
            // Color.Lerp clamps the factor, so the slightly negative last value from CR_GlowBlink
            // still gives the default.
            backgroundGlow.color = Color.Lerp(defaultBackgroundGlowColor, color, lerp);
        }

        /// <summary>
        /// Holds full intensity for delayDuration seconds, then lowers it by deltaTime /
        /// fadeDuration each frame. With fadeDuration 0.5 it reaches zero after about 0.5 seconds.
        /// With fadeDuration 0 the step is infinite and the loop ends after one frame.
        /// </summary>
        public IEnumerator CR_GlowBlink(Color color, float delayDuration, float fadeDuration)
        {
            float intensity = 1f;

            yield return new WaitForSeconds(delayDuration);

            while (intensity > 0f)
            {
                intensity -= Time.deltaTime * (1f / fadeDuration);

                SetBackgroundGlowColor(color, intensity);

                yield return null;
            }
        }
          
    }

    [System.Serializable]
    public class MCPanel : CharacterPanel
    {
        public RectTransform bgTrRef;

        public Image[] lifeSlots;

        public Image[] healSlots;

        public override void InitGraphics()
        {
            base.InitGraphics();

            // Both material setups read the first slot of their array as a template, so each array
            // needs at least one element here.
            InitLifeMaterial();

            InitHealMaterial();
        }

        public void InitLifeMaterial()
        {
            InitLifeMaterialFrom(lifeSlots[0].material);

            for (int i = 0; i < lifeSlots.Length; i++)
            {
                lifeSlots[i].material = lifeMaterial;
            }

            SetLifeMaterialScanOffset(0.5f);
            SetLifeMaterialScanSpeed(-5f);
            SetLifeMaterialScanColor(Color.white);
        }

        public void InitHealMaterial()
        {
            InitHealMaterialFrom(healSlots[0].material);

            for (int i = 0; i < healSlots.Length; i++)
            {
                healSlots[i].material = healMaterial;
            }

            // The heal material starts with a scan offset of 0, while the life material starts at
            // 0.5. Both scroll at -5.
            SetHealMaterialScanOffset(0);
            SetHealMaterialScanSpeed(-5f);
            SetHealMaterialScanColor(Color.white);
        }

        public void SetLife(float value)
        {
            for (int i = 0; i < lifeSlots.Length; i++)
            {
                // Each slot takes the part of value*count above its index, clamped to 0..1. For
                // example, value 0.5 with 3 slots gives 1.5: slot 0 is full width, slot 1 half
                // width and slot 2 zero.
                lifeSlots[i].rectTransform.sizeDelta = new Vector2(bgTrRef.rect.width * Mathf.Clamp01((value * lifeSlots.Length) - i), lifeSlots[i].rectTransform.sizeDelta.y);
            }
        }

        public void SetHeal(float value)
        {
            for (int i = 0; i < healSlots.Length; i++)
            {
                healSlots[i].rectTransform.sizeDelta = new Vector2(bgTrRef.rect.width * Mathf.Clamp01((value * healSlots.Length) - i), healSlots[i].rectTransform.sizeDelta.y);
            }
        }

        public void SetHealColor(Color color)
        {
            for (int i = 0; i < healSlots.Length; i++)
            {
                healSlots[i].color = color;
            }
        }



    }

    [System.Serializable]
    public class NPCPanel : CharacterPanel
    {
        public RectTransform bgTrRef;

        public RectTransform lifeTr;

        public RectTransform lifeGhostTr;

        public RectTransform shieldTr;

        public RectTransform shieldGhostTr;


        private Image lifeImage;

        private Image lifeGhostImage;

        private Image shieldImage;

        private Image shieldGhostImage;

        public override void InitGraphics()
        {
            base.InitGraphics();

            InitLifeMaterial();

            InitHealMaterial();
        }

        public void InitLifeMaterial()
        {
            // The Image lookups are cached, so calling InitGraphics again reuses them and only
            // replaces the material instances.
            if (lifeImage == null)
            {
                lifeImage = lifeTr.GetComponent<Image>();
            }

            if (shieldImage == null)
            {
                shieldImage = shieldTr.GetComponent<Image>();
            }

            // The template comes from the life image alone, and the shield image is then given the
            // same instance.
            InitLifeMaterialFrom(lifeImage.material);

            lifeImage.material = lifeMaterial;
            shieldImage.material = lifeMaterial;

            SetLifeMaterialScanOffset(0.5f);
            SetLifeMaterialScanSpeed(5f);
            SetLifeMaterialScanColor(Color.white);
        }

        public void InitHealMaterial()
        {
            if (lifeGhostImage == null)
            {
                lifeGhostImage = lifeGhostTr.GetComponent<Image>();
            }

            if (shieldGhostImage == null)
            {
                shieldGhostImage = shieldGhostTr.GetComponent<Image>();
            }

            InitHealMaterialFrom(lifeGhostImage.material);

            lifeGhostImage.material = healMaterial;
            shieldGhostImage.material = healMaterial;

            SetHealMaterialScanOffset(0);
            SetHealMaterialScanSpeed(5f);
            // Ghost scanlines are drawn at quarter alpha, in white.
            SetHealMaterialScanColor(new Color(1, 1, 1, 0.25f));
        }

        public void SetLife(float value)
        {
            // The width is written as a negative sizeDelta: 0 at full life and -width when empty.
            // For example, value 0.75 with a 200-wide background gives -50.
            lifeTr.sizeDelta = new Vector2((1f - value) * -bgTrRef.rect.width, lifeTr.sizeDelta.y);
        }

        public void SetLifeGhost(float value)
        {
            lifeGhostTr.sizeDelta = new Vector2((1f - value) * -bgTrRef.rect.width, lifeGhostTr.sizeDelta.y);
        }

        public void SetShield(float value)
        {
            shieldTr.sizeDelta = new Vector2((1f - value) * -bgTrRef.rect.width, shieldTr.sizeDelta.y);
        }

        public void SetShieldGhost(float value)
        {
            shieldGhostTr.sizeDelta = new Vector2((1f - value) * -bgTrRef.rect.width, shieldGhostTr.sizeDelta.y);
        }
    }

    [System.Serializable]
    public class PhasesPanel
    {
        public RectTransform background;

        public Image[] phasesSlots;

        public Color emptyColor;

        public Color filledColor;

        public Color edgeColor;

        public void InitPhasesCount(int count)
        {
            // A count larger than the slot array is ignored entirely, so slots, materials and
            // background are left as they were.
            if (count > phasesSlots.Length)
                return;

            for (int i = 0; i < phasesSlots.Length; i++)
            {
                phasesSlots[i].gameObject.SetActive(i < count ? true : false);
                // GetUniqueMaterial returns a material that is already an instance as-is. Repeated
                // InitPhasesCount calls therefore do not clone again, yet each slot still gets its
                // own material for "_Width".
                phasesSlots[i].material = GetUniqueMaterial(phasesSlots[i].material);
            }

            if (background == null)
                return;

            // The width is the slots plus 10 between each pair plus 40 of padding. For example,
            // three slots of width w give 3w + 20 + 40.
            background.sizeDelta = new Vector2(phasesSlots[0].rectTransform.sizeDelta.x * count + 10 * (count - 1) + 40f, background.sizeDelta.y);
            
            // Starts fully filled: every active slot gets a full width.
            SetCurrentPhase(count);
        }



        private Material GetUniqueMaterial(Material refMaterial)
        {
            if (refMaterial.name.Contains("_instance"))
                return refMaterial;

            var tmp = new Material(refMaterial);
            tmp.name = refMaterial.name + "_instance";

            return tmp;
        }


        public void SetCurrentPhase(float current)
        {
            for (int i = 0; i < phasesSlots.Length; i++)
            {
                // The value passed for slot i is current minus i, and Mathf.Lerp clamps it. With
                // current 2, slots 0 and 1 get width 1, and slots 2 and up get the minimum 0.15.
                SetPhaseMaterial(i, current - i);
            }
        }

        private void SetPhaseMaterial(int i, float lerp)
        {
            phasesSlots[i].color = emptyColor;
            phasesSlots[i].material.SetFloat("_Width", Mathf.Lerp(0.15f, 1f, lerp));
            phasesSlots[i].material.SetColor("_EdgeColor", edgeColor);
        }
    }

    [System.Serializable]
    public class CountersPanel
    {
        public CanvasGroup canvas;

        public Text koCounter;

        public Text hitsCounter;

        public void SetKoCounter(string value)
        {
            koCounter.text = value;
        }

        public void SetHitsCounter(string value)
        {
            hitsCounter.text = value;
        }
    }

    [System.Serializable]
    public class TimerPanel
    {
        public CanvasGroup canvas;

        public Text timerText;

        public void SetTimer(string value)
        {
            timerText.text = value;
        }
    }
}
