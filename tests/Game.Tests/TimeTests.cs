/*
 * Checks that timed time-scale requests survive a pause and expire after their duration. It also
 * checks that a shorter request laid over a longer one hands back the longer one's scale, and that
 * Chrono leaves paused time out of its count.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TimeTests : World
    {
        [Fact]
        public void SlowMotionRequestHoldsThroughAPauseAndEndsAfterItsDuration()
        {
            // The manager is enabled and stepped once before any request is made.
            UnitySingleton<TimeManager>.Instance.enabled = true;
            Engine.Step();

            GameEventManager.RequestTimeScaleChange(0.5f, 1f);
            Assert.Equal(0.5f, Time.timeScale);
            GameEventManager.GamePause(true);
            Engine.Run(120);
            Assert.Equal(0f, Time.timeScale);
            GameEventManager.GamePause(false);
            Assert.Equal(0.5f, Time.timeScale);

            // The 120 paused steps did not use up the one-second request: 50 steps after unpausing
            // it still holds, and it ends within the next 15.
            Engine.Run(50);
            Assert.Equal(0.5f, Time.timeScale);
            Engine.Run(15);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ShorterRequestOnALongerOneGivesItBackItsScaleUntilItsOwnEnd()
        {
            UnitySingleton<TimeManager>.Instance.enabled = true;
            Engine.Step();

            GameEventManager.RequestTimeScaleChange(0.5f, 1f);
            GameEventManager.RequestTimeScaleChange(0.2f, 0.5f);
            Assert.Equal(0.2f, Time.timeScale);

            // The 0.5 s request at scale 0.2 has ended within 32 steps. Its duration therefore
            // runs on unscaled time, since at 0.2 scale it would take far longer.
            Engine.Run(32);
            Assert.Equal(0.5f, Time.timeScale);
            Engine.Run(32);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ChronoLeavesOutTheTimeItWasPaused()
        {
            var chrono = new GameObject("Chrono").AddComponent<Chrono>();
            chrono._mode = Chrono.ChronoMode.Loop;
            chrono._duration = 100f;
            Engine.Run(61);
            chrono.Pause();
            Engine.Run(120);
            // Paused, the chrono stays at about one second although 120 more steps ran.
            Assert.Equal(1f, chrono.GetTime(), 2);
            chrono.Unpause();
            Engine.Run(60);

            Assert.Equal(2f, chrono.GetTime(), 2);
        }
    }
}
