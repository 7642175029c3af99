/*
 * Tests how cameras switch with game state and close combat, and how an offset camera moves in a
 * trigger zone. StateCamera fills a state's MainCamera with a CameraContainer and new camera
 * objects. It must run inside Arena.Load's callback, so the level scene's objects exist. Its
 * result is indexed as 0 arena, 1 attached and 2 close combat, and the tests assert which of them
 * is active.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CameraTests : World
    {
        // A game state's main camera, as the level scene holds it under its state's handler, with the cameras its container holds.
        static BaseCamera[] StateCamera(GameState state)
        {
            var main = GameObject.Find(state.ToString()).transform.Find("MainCamera").gameObject;
            var container = main.AddComponent<CameraContainer>();
            BaseCamera Cam<T>(string name) where T : BaseCamera
            {
                // Each camera is a child of the state's MainCamera, so transform.parent later
                // leads back to the Camera component Camera.main should be.
                var go = new GameObject(state + name);
                go.transform.SetParent(main.transform);
                var cam = go.AddComponent<T>();
                // The camera's tuning curves, as the scene set them.
                foreach (var f in typeof(T).GetFields())
                    if (f.FieldType == typeof(AnimationCurve)) f.SetValue(cam, AnimationCurve.Linear(0f, 1f, 10f, 1f));
                // Every public AnimationCurve field is given a flat curve, value 1 from 0 to 10,
                // so tuning curves are never empty.
                return cam;
            }
            container.arenaCamera = Cam<ArenaCamera>("Arena");
            container.attachedCamera = Cam<AttachedCamera>("Attached");
            container.closeCombatCamera = Cam<ArenaCamera>("CloseCombat");
            // All the other container slots share one FocusPointCamera, which the tests never
            // check.
            container.gameSequenceCamera = container.focusPointCamera = container.thirdPersonCamera = container.fixedArenaCamera
                = container.residentEvilCamera = container.combag2dCamera = container.wiseTimeFreezeCamera = container.scaleFuryCamera = Cam<FocusPointCamera>("Other");
            return new[] { container.arenaCamera, container.attachedCamera, container.closeCombatCamera };
        }

        [Fact]
        public void EnteringTheArenaStateSwitchesFromThePathCameraToTheArenaCamera()
        {
            BaseCamera[] path = null, arena = null;
            Arena.Load(() =>
            {
                path = StateCamera(GameState.Path);
                arena = StateCamera(GameState.Arena);
                new GameObject("CameraManager").AddComponent<CameraManager>();
            }, EDamage.Medium, 10);

            GameManager.Instance.gameState = GameState.Path;
            Engine.Run(3);
            // In the Path state, the Path camera used is its attached camera (index 1).
            Assert.True(path[1].gameObject.activeInHierarchy);
            Assert.False(arena[0].gameObject.activeInHierarchy);

            GameManager.Instance.gameState = GameState.Arena;
            Engine.Run(3);

            Assert.True(arena[0].gameObject.activeInHierarchy);
            Assert.False(path[1].gameObject.activeInHierarchy);
            Assert.Same(arena[0].transform.parent.GetComponent<Camera>(), Camera.main);
        }

        [Fact]
        public void CloseCombatSwapsTheArenaCameraForTheCloseCombatOneAndBack()
        {
            BaseCamera[] arena = null;
            Arena.Load(() =>
            {
                arena = StateCamera(GameState.Arena);
                new GameObject("CameraManager").AddComponent<CameraManager>();
            }, EDamage.Medium, 10);
            Arena.Fight(false);
            Assert.True(arena[0].gameObject.activeSelf);

            // No frame runs between the switch and the asserts, so setting the flag must swap the
            // cameras at once, both ways.
            GameManager.Instance.closeCombatModeOn = true;
            Assert.True(arena[2].gameObject.activeSelf);
            Assert.False(arena[0].gameObject.activeSelf);

            GameManager.Instance.closeCombatModeOn = false;
            Assert.True(arena[0].gameObject.activeSelf);
            Assert.False(arena[2].gameObject.activeSelf);
        }

        [Fact]
        public void EnteringATranslationZoneMovesTheCameraOffsetToTheZonesOffset()
        {
            var cam = new GameObject("MainCamera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            var offsetCamera = cam.AddComponent<SimpleOffsetCamera>();
            offsetCamera.target = new GameObject("Player").transform;
            var zone = new GameObject("OffsetZone");
            zone.AddComponent<BoxCollider>();
            var trigger = zone.AddComponent<SimpleOffsetCameraTrigger>();
            trigger.doTranslation = true;
            // A speed of 1000 lets the offset reach the zone's value within the three frames run
            // below.
            trigger.translationSpeed = 1000f;
            trigger.newOffsetCamera = new Vector3(0f, 5f, -5f);
            Engine.Step();

            // The target gets its collider only here, and that collider is the one passed to the
            // zone's trigger.
            zone.SendMessage("OnTriggerEnter", offsetCamera.target.gameObject.AddComponent<BoxCollider>());
            Engine.Run(3);
            Assert.Equal(trigger.newOffsetCamera, offsetCamera.offset);
        }
    }
}
