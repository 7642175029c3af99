/*
 * A debug overlay. While the gamepad debug setting is on, it prints both stick axes, the pressed
 * state of five actions and the vSync count every frame; otherwise it hides the Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDebugGamePadInput : MonoBehaviour
{
    private Text text;
    /// <summary>
    /// Shared markers for pressed (1) and released (0).
    /// </summary>
    static string sOn = "1";
    static string sOff = "0";

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    private void Update()
    {
        if (!SettingsManager.Instance.Data._debugSettings.ShowGamepadDebug)
        {
            // Disabling only the Text keeps Update running, so the setting is checked again next
            // frame.
            text.enabled = false;
            return;
        }

        text.enabled = true;
        float ls_x = UnitySingleton<InputControlManager>.Instance.MoveX();
        float ls_y = UnitySingleton<InputControlManager>.Instance.MoveY();
        float rs_x = UnitySingleton<InputControlManager>.Instance.AimX();
        float rs_y = UnitySingleton<InputControlManager>.Instance.AimY();
        string sword  = UnitySingleton<InputControlManager>.Instance.SwordIsPressed() ? sOn : sOff;
        string dodge  = UnitySingleton<InputControlManager>.Instance.DodgeIsPressed() ? sOn : sOff;
        string parry  = UnitySingleton<InputControlManager>.Instance.ParryIsPressed() ? sOn : sOff;
        string action4= UnitySingleton<InputControlManager>.Instance.Action4IsPressed() ? sOn : sOff;
        string rt     = UnitySingleton<InputControlManager>.Instance.ShootTriggerIsPressed() ? sOn : sOff;

        // Axes print with two decimals, so 0.5 becomes 0.50. The tags s, d, p, t and RT stand for
        // sword, dodge, parry, action 4 and the shoot trigger.
        text.text = "LS("
            + ls_x.ToString("0.00") + "," + ls_y.ToString("0.00")
            + ") RS("
            + rs_x.ToString("0.00") + "," + rs_y.ToString("0.00")
            + ") s:"+ sword
            + " d:" + dodge
            + " p:" + parry
            + " t:" + action4
            + " RT:" + rt
            +" vsync: "+UnityEngine.QualitySettings.vSyncCount;
    }
}
