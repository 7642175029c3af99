/*
 * Stance handler that keeps a child energy-blink renderer off at start and on game reset, and
 * turns it on when the boss stance becomes 3.
 */
using Xft;
using UnityEngine;
using InControl;

public class WingStanceHandler : PawnStanceHandler
{
    GuardianEnergyRendererBlink energyRendererBlink;

    protected override void Start()
    {
        base.Start();
        energyRendererBlink = GetComponentInChildren<GuardianEnergyRendererBlink>();
        energyRendererBlink.TurnOn(false);
    }

    protected override void HandleOnGameReset()
    {
        if (energyRendererBlink != null)
            energyRendererBlink.TurnOn(false);
    }

    protected override void HandleOnBossStanceChanged(int formerStance, int newStance)
    {
        base.HandleOnBossStanceChanged(formerStance, newStance);
        // Other stance changes leave the blink state as it is; only a game reset turns it off
        // again.
        if (newStance == 3 && energyRendererBlink != null)
            energyRendererBlink.TurnOn(true);
    }
}
