using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EnvironmentTests : World
    {
        // An arena wall: its module (with its collider) and the fragments shown once broken.
        static BreakableWall Wall(float delay, float timeToRegenerate)
        {
            var go = new GameObject("BreakableWall");
            go.SetActive(false);
            var wall = go.AddComponent<BreakableWall>();
            wall.module = new GameObject("Module");
            wall.module.transform.SetParent(go.transform);
            wall.module.AddComponent<BoxCollider>();
            wall.moduleFrag = new GameObject("Fragments");
            wall.moduleFrag.transform.SetParent(go.transform);
            wall._useFragment = true;
            wall.delay = delay;
            wall.timeToRegenerate = timeToRegenerate;
            go.SetActive(true);
            return wall;
        }

        [Fact]
        public void ArenaWallsBreakOnRequestThenRebuildAfterTheirDelayAndRegenTime()
        {
            BreakableWall wall = null;
            Arena.Load(() => wall = Wall(1f, 2f), EDamage.Medium, 10);
            Arena.Fight(false);
            var collider = wall.module.GetComponent<Collider>();

            GameEventManager.RequestDestroyAllWalls();
            Engine.Step();
            Assert.Equal(0f, wall.hp);
            Assert.False(collider.enabled);
            Assert.True(wall.moduleFrag.activeSelf);

            Engine.RunFor(2.9f);
            Assert.False(collider.enabled);
            Engine.RunFor(0.2f);
            Assert.True(collider.enabled);
            Assert.False(wall.moduleFrag.activeSelf);
            Assert.Equal(wall.maxHP, wall.hp);
        }
    }
}
