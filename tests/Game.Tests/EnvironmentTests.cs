/*
 * Tests arena scenery: breakable walls, rising pillars and a maze area's occupant counts. Wall and
 * LoadPillar build each object inactive, set its fields, then activate it, so its start-up sees
 * the test's values. Most tests load the arena with Arena.Load and run it for set times with
 * RunFor, then check hit points, collider state, the wall's _Degradation shader value, or the
 * pillar's height and state.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EnvironmentTests : World
    {
        // An arena wall: its module (its collider, its look) and the fragments shown once broken.
        static BreakableWall Wall(float delay, float timeToRegenerate)
        {
            var go = new GameObject("BreakableWall");
            // Building inactive means the wall's components start up only after module, fragments
            // and timings are set.
            go.SetActive(false);
            var wall = go.AddComponent<BreakableWall>();
            wall.module = new GameObject("Module");
            wall.module.transform.SetParent(go.transform);
            wall.module.AddComponent<BoxCollider>();
            wall.module.AddComponent<MeshRenderer>();
            wall.module.AddComponent<BreakableWallAspect>();
            wall.moduleFrag = new GameObject("Fragments");
            wall.moduleFrag.transform.SetParent(go.transform);
            wall._useFragment = true;
            wall.delay = delay;
            wall.timeToRegenerate = timeToRegenerate;
            go.SetActive(true);
            return wall;
        }

        static float Degradation(BreakableWall wall)
        {
            var block = new MaterialPropertyBlock();
            wall.module.GetComponent<Renderer>().GetPropertyBlock(block);
            // The wall's look is read from the renderer's property block, where 1 reads as broken
            // and 0 as whole.
            return block.GetFloat(Shader.PropertyToID("_Degradation"));
        }

        [Fact]
        public void ArenaWallsBreakOnRequestThenRebuildAfterTheirDelayAndRegenTime()
        {
            BreakableWall wall = null;
            Arena.Load(() => wall = Wall(2f, 2f), EDamage.Medium, 10);
            Arena.Fight(false);
            var collider = wall.module.GetComponent<Collider>();

            GameEventManager.RequestDestroyAllWalls();
            Engine.Step();
            Assert.Equal(0f, wall.hp);
            Assert.False(collider.enabled);
            Assert.True(wall.moduleFrag.activeSelf);

            // The wall's look degrades to broken, then back to whole over its regen time.
            Engine.RunFor(1.5f);
            // Trace with a delay of 2 s and a regen of 2 s: at 1.5 s the wall is still in its
            // delay, fully broken.
            Assert.Equal(1f, Degradation(wall));
            Engine.RunFor(1.5f);
            // At 3 s it is 1 s into its 2 s regen, so the look is halfway back: 0.5, checked to
            // one decimal place.
            Assert.Equal(0.5f, Degradation(wall), 1);
            Engine.RunFor(0.9f);
            // At 3.9 s the collider is still off; at 4.1 s (delay plus regen) the wall is whole,
            // with full HP.
            Assert.False(collider.enabled);
            Engine.RunFor(0.2f);
            Assert.True(collider.enabled);
            Assert.False(wall.moduleFrag.activeSelf);
            Assert.Equal(wall.maxHP, wall.hp);
            Assert.Equal(0f, Degradation(wall));
        }

        [Fact]
        public void WallBrokenInCloseCombatStaysBrokenUntilCloseCombatEnds()
        {
            BreakableWall wall = null;
            Arena.Load(() => wall = Wall(1f, 1f), EDamage.Medium, 10);
            Arena.Fight(true);

            GameEventManager.RequestDestroyAllWalls();
            // In close combat, the 1 s delay and 1 s regen never run out: the wall stays broken.
            Engine.RunFor(5f);
            Assert.Equal(0f, wall.hp);

            GameManager.Instance.closeCombatModeOn = false;
            // The 2 s count (delay plus regen) starts when close combat ends: still broken at 1.9
            // s, whole at 2.1 s.
            Engine.RunFor(1.9f);
            Assert.Equal(0f, wall.hp);
            Engine.RunFor(0.2f);
            Assert.Equal(wall.maxHP, wall.hp);
        }

        [Fact]
        public void WallRebuildingWhenAGrabStartsFallsBackBrokenAndRebuildsOnlyAfterTheGrab()
        {
            BreakableWall wall = null;
            Arena.Load(() => { GrabSequenceTests.GrabManager(); wall = Wall(1f, 2f); }, EDamage.Medium, 10);
            Arena.Fight(false);
            var collider = wall.module.GetComponent<Collider>();
            GameEventManager.RequestDestroyAllWalls();
            // With a delay of 1 s and a regen of 2 s, the wall is 1 s into rebuilding when the
            // grab starts.
            Engine.RunFor(2f);

            GameEventManager.TriggerGrab(GrabSequenceId.AlainHit);
            Engine.RunFor(5f);
            Assert.Equal(0f, wall.hp);
            Assert.False(collider.enabled);

            // After the grab, the full delay plus regen (1 s plus 2 s) is expected to start again:
            // the collider is off at 1.9 s, on at 2.1 s.
            GameEventManager.GrabEnd();
            Engine.RunFor(1.9f);
            Assert.False(collider.enabled);
            Engine.RunFor(0.2f);
            Assert.True(collider.enabled);
        }

        static PillarGPE LoadPillar(float shootCloseDuration, float duration)
        {
            PillarGPE pillar = null;
            Arena.Load(() =>
            {
                var go = new GameObject("Pillar");
                go.SetActive(false);
                pillar = go.AddComponent<PillarGPE>();
                pillar.isPoolable = false;
                // Equal min and max values fix a rise of 4 units over 1 s, so heights can be
                // checked at set times.
                pillar._minSize = pillar._maxSize = 4f;
                pillar._minTime = pillar._maxTime = 1f;
                pillar._shootCloseDuration = shootCloseDuration;
                pillar._duration = duration;
                go.SetActive(true);
            }, EDamage.Medium, 10);
            return pillar;
        }

        [Fact]
        public void PillarRisesToItsHeightAndAMortarHitLowersItForAWhileThenItRisesAgain()
        {
            PillarGPE pillar = LoadPillar(2f, 0f);
            int opened = 0;
            GameEventManager.OnOpenPillar += p => opened++;

            pillar.Open();
            Engine.RunFor(0.5f);
            Assert.Equal(PillarGPE.State.Opening, pillar.CurrentState);
            // Halfway through the 1 s rise, the height is about 2 of 4.
            Assert.InRange(pillar.transform.position.y, 1.5f, 2.5f);
            Engine.RunFor(0.6f);
            Assert.Equal(4f, pillar.transform.position.y, 3);
            Assert.Equal(PillarGPE.State.Opened, pillar.CurrentState);
            // The open event fires once the pillar is fully up.
            Assert.Equal(1, opened);

            var mortar = new HitProperties { type = HitProperties.EHitType.Bullet, specialProperty = HitProperties.ESpecialProperty.MortarBullet };
            pillar.OnHitAsTarget(new HitResolution { hitProperties = mortar, targetGOO = pillar });
            Engine.RunFor(1.1f);
            // The mortar hit brings it to 0 within 1.1 s. With a duration of 0, only the 2 s
            // shoot-close time decides when it rises again.
            Assert.Equal(0f, pillar.transform.position.y, 3);
            Assert.Equal(PillarGPE.State.Closed, pillar.CurrentState);
            Engine.RunFor(2f);
            Assert.Equal(4f, pillar.transform.position.y, 3);
            // The second rise counts as a second open event.
            Assert.Equal(2, opened);
        }

        [Fact]
        public void PillarWhoseAutoCloseTimerEndsWhileAMortarHitKeepsItDownStaysClosed()
        {
            PillarGPE pillar = LoadPillar(3f, 3.5f);
            int opened = 0;
            GameEventManager.OnOpenPillar += p => opened++;

            pillar.Open();
            Engine.RunFor(1.1f);
            Assert.Equal(PillarGPE.State.Opened, pillar.CurrentState);
            var mortar = new HitProperties { type = HitProperties.EHitType.Bullet, specialProperty = HitProperties.ESpecialProperty.MortarBullet };
            pillar.OnHitAsTarget(new HitResolution { hitProperties = mortar, targetGOO = pillar });
            Engine.RunFor(1.5f);
            Assert.Equal(PillarGPE.State.Closed, pillar.CurrentState);

            // The auto-close timer ends (3.5 s after opening) before the mortar's reopen (3 s after the hit).
            Engine.RunFor(5f);
            Assert.Equal(PillarGPE.State.Closed, pillar.CurrentState);
            Assert.Equal(0f, pillar.transform.position.y, 3);
            // It never rose again, so no open event followed the first.
            Assert.Equal(1, opened);
        }

        [Fact]
        public void WallBrokenJustBeforeTheArenaEndsRebuildsOnceAndLooksWholeWhenRebuilt()
        {
            BreakableWall wall = null;
            Arena.Load(() => wall = Wall(2f, 2f), EDamage.Medium, 10);
            Arena.Fight(false);
            var collider = wall.module.GetComponent<Collider>();
            GameEventManager.RequestDestroyAllWalls();
            Engine.Step();

            // The fight ends while the wall still waits out its break delay: leaving the arena
            // rebuilds it at once, and its pending wait must not start a second rebuild.
            GameEventManager.RequestChangeGameState(GameState.Outro);
            // Up to 600 frames are allowed for the rebuild. The next frame checks that a second
            // rebuild did not undo HP or the look.
            Assert.True(Engine.RunUntil(() => collider.enabled, 600));
            Engine.Step();
            Assert.Equal(wall.maxHP, wall.hp);
            Assert.Equal(0f, Degradation(wall), 1);
        }

        [Fact]
        public void AnExitFromAMazeAreaNobodyWasCountedInRaisesNoEventAndTheNextEntryIsAnEntry()
        {
            var area = new GameObject("MazeArea").AddComponent<MazeArea>();
            var events = new System.Collections.Generic.List<string>();
            area.OnMCEnter += () => events.Add("player in");
            area.OnMCExit += () => events.Add("player out");
            area.OnBossEnter += () => events.Add("boss in");
            area.OnBossExit += () => events.Add("boss out");

            // Counts lowered from their start, with no entry before, must raise no exit events.
            area.MCCount--;
            area.BossCount--;
            Assert.Empty(events);

            area.MCCount++;
            area.BossCount++;
            // The next rise must raise the enter events, player first, then boss.
            Assert.Equal(new[] { "player in", "boss in" }, events);
        }
    }
}
