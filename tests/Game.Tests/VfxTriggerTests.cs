/*
 * Checks how VFXTrigger decides which effect an event plays. A clip event on the boss's model
 * plays only the boss's effect, and a sword charge holds the player's timeline in its loop. An
 * effect that ignores pawns plays for any sender and stops on a game reset, and a sword trail
 * outside any pawn stays off during the player's swing.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class VfxTriggerTests : World
    {
        // A pawn's effect: a VFXTrigger on the pawn, its effect an inactive child.
        static GameObject Effect(Pawn pawn, VFXTrigger.VFXTriggerEvent e)
        {
            // The trigger is a child of the pawn and its effect an inactive grandchild, so the
            // effect's activeSelf shows whether the event played it.
            var trigger = new GameObject("VFX " + e);
            trigger.transform.SetParent(pawn.transform);
            trigger.AddComponent<VFXTrigger>().vfxTriggerEvent = e;
            var fx = new GameObject("fx");
            fx.transform.SetParent(trigger.transform);
            fx.SetActive(false);
            return fx;
        }

        [Fact]
        public void ClipEventOfTheBossModelPlaysTheBossEffectOnlyNotThePlayersOfTheSameEvent()
        {
            Arena.Load(EDamage.Medium, 10);
            var e = VFXTrigger.VFXTriggerEvent.Law_WideSlash_Warning;
            var bossFx = Effect(Arena.Boss, e);
            // Both pawns get an effect for the same event, so the test can tell which pawn the
            // clip event reached.
            var playerFx = Effect(Arena.Player, e);
            var clip = new AnimationClip { name = "WideSlash", length = 1f };
            clip.events = new[] { new AnimationEvent { functionName = "OnStartVFX", stringParameter = e.ToString(), time = 0.5f } };
            var animator = Arena.Boss.model.GetComponent<Animator>();
            animator.AddState("WideSlash").clip = clip;
            // Two steps let the new triggers and the added state settle before the clip plays.
            Engine.Run(2);

            animator.Play("WideSlash");
            Engine.RunFor(0.4f);
            Assert.False(bossFx.activeSelf);
            Engine.RunFor(0.2f);
            // The boss's effect starts at the event's 0.5 s mark while the player's stays off.
            Assert.True(bossFx.activeSelf);
            Assert.False(playerFx.activeSelf);
        }

        [Fact]
        public void SwordChargeHoldsThePlayersChargeEffectInItsLoopForTheChargeTimeThenItsEndStopsIt()
        {
            Arena.Load(EDamage.Medium, 10);
            var player = Arena.Player.gameObject;
            var fx = new GameObject("VFX SwordCharge");
            fx.transform.SetParent(player.transform);
            var timeline = fx.AddComponent<VFXTimeline>();
            timeline.duration = 2f;
            // A two-second timeline whose loop starts at 0.2 s.
            timeline.vfxLoops = new[] { new VFXTimeline.VFXLoop { startTime = 0.2f } };
            fx.AddComponent<VFXTrigger>().vfxTriggerEvent = VFXTrigger.VFXTriggerEvent.SwordCharge;
            Engine.Run(2);

            GameEventManager.SwordChargeStart(player, 0.6f);
            Engine.RunFor(0.5f);
            Assert.True(timeline.isPlaying);
            // Half a second in, still within the 0.6 s charge, the timer is held at the loop's 0.2
            // s start.
            Assert.Equal(0.2f, timeline.timer, 2);
            Engine.RunFor(0.3f);
            // Past the charge time, the timer has moved on from 0.2.
            Assert.InRange(timeline.timer, 0.25f, 0.5f);

            GameEventManager.SwordChargeEnd(player);
            // Ending the charge stops the timeline at once, without a frame passing.
            Assert.False(timeline.isPlaying);
        }

        [Fact]
        public void EnvironmentEffectPlaysOnItsEventFromAnySenderAndAGameResetStopsIt()
        {
            Arena.Load(EDamage.Medium, 10);
            var fx = new GameObject("VFX Splash");
            var timeline = fx.AddComponent<VFXTimeline>();
            timeline.duration = 5f;
            var trigger = fx.AddComponent<VFXTrigger>();
            trigger.vfxTriggerEvent = VFXTrigger.VFXTriggerEvent.MC_Water_Splash;
            // The effect sits under no pawn and ignorePawn is set, so the player as sender still
            // plays it.
            trigger.ignorePawn = true;
            Engine.Run(2);

            // A different event leaves the effect stopped.
            GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Repel, Arena.Player.gameObject);
            Engine.Step();
            Assert.False(timeline.isPlaying);
            GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.MC_Water_Splash, Arena.Player.gameObject);
            Engine.RunFor(1f);
            Assert.True(timeline.isPlaying);

            GameEventManager.GameReset();
            Engine.Run(2);
            // After a reset and two steps, the timeline has stopped.
            Assert.False(timeline.isPlaying);
        }

        [Fact]
        public void ASwordTrailWithNoPawnAboveItLeavesThePlayersSwingToShowThePlayersTrail()
        {
            Arena.Load(EDamage.Medium, 10);
            var loose = new GameObject("Loose Trail");
            var looseTrail = loose.AddComponent<Xft.XWeaponTrail>();
            // This trail has no pawn above it.
            loose.AddComponent<SwordTrailHandler>();
            var sword = new GameObject("Sword Trail");
            sword.transform.SetParent(Arena.Player.transform);
            var trail = sword.AddComponent<Xft.XWeaponTrail>();
            sword.AddComponent<SwordTrailHandler>();
            Engine.Run(2);

            GameEventManager.SwordAnimStart(Arena.Player.gameObject);
            // Only the trail under the player turns on; both start and end take effect without a
            // frame passing.
            Assert.True(trail.IsActive);
            Assert.False(looseTrail.IsActive);
            GameEventManager.SwordAnimEnd(Arena.Player.gameObject);
            Assert.False(trail.IsActive);
        }
    }
}
