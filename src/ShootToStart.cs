/*
 * Shows a pulsing prompt text until the first projectile is activated, then hides itself for good.
 * When the right-stick-to-start tweakable is off or the level has no arena combat, it deactivates
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootToStart : MonoBehaviour
{
    Text text;
    // Use this for initialization
    void Start()
    {
        if (!Tweakables.instance.npcSettings.rightStickToStart || UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat)
        {
            this.gameObject.SetActive(false);
            return;
        }

        text = GetComponent<Text>();
        text.enabled = true;

        GameEventManager.OnProjectileActivated += OnProjectileActivated;
    }

    void OnProjectileActivated(Projectile p, bool boolValue)
    {
        gameObject.SetActive(false);
        GameEventManager.OnProjectileActivated -= OnProjectileActivated;
    }

    void OnDestroy()
    {
        GameEventManager.OnProjectileActivated -= OnProjectileActivated;
    }

    // Update is called once per frame
    void Update()
    {
        Color col = text.color;
        // Alpha swings between 0.6 and 1.0 (it is 1.0 at time 0). Because it uses unscaled time,
        // it keeps pulsing while the time scale is zero.
        col.a = 0.6f + Mathf.Abs(0.4f * Mathf.Cos(Time.unscaledTime * 2));
        text.color = col;
    }
}
