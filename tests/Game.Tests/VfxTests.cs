/*
 * Checks the game's visual effect components on hand-built objects. The effects are a light that
 * fades and switches itself off, a gradient-driven material animator, a particle emission started
 * by an animation clip event, and a two-element thunder. They also cover the player scan that adds
 * and removes a material pass, and the dodge ghost in an arena fight. Each test moves time forward
 * with Engine steps or seconds, then asserts on the light, renderer, emission or material slots.
 */
using System.Collections.Generic;
using Altatia.VFX;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class VfxTests : World
    {
        [Fact]
        public void LightFlashFadesOutOverItsDurationThenSwitchesItselfOff()
        {
            var go = new GameObject("Flash");
            go.SetActive(false);
            // Equal minimum and maximum pin the intensity to 4 and the duration to 1 s, whatever
            // value is picked between them.
            var fade = go.AddComponent<VFXLightIntensityFade>();
            fade.MinIntensity = fade.MaxIntensity = 4f;
            fade.MinDuration = fade.MaxDuration = 1f;
            // No Light is added here; the fade component comes with its own.
            var light = go.GetComponent<Light>();

            go.SetActive(true);
            Engine.RunFor(0.5f);
            // Halfway through a one-second fade from 4, the intensity is near 2; the range leaves
            // room for frame steps.
            Assert.InRange(light.intensity, 1.8f, 2.2f);
            Assert.True(go.activeSelf);

            Engine.RunFor(0.6f);
            // At 1.1 s the fade is over: the object has switched itself off with the light at 0.
            Assert.False(go.activeSelf);
            Assert.Equal(0f, light.intensity);
        }

        [Fact]
        public void MaterialAnimatorTintsThroughItsGradientAndHidesTheRendererOutsideItsTime()
        {
            var go = new GameObject("Fx");
            go.SetActive(false);
            var animator = go.AddComponent<VFXMaterialAnimator>();
            animator.m_renderer = go.AddComponent<MeshRenderer>();
            var tint = new VFXMaterialAnimatorParam { type = VFXMaterialAnimatorParam.Type.Color, param = "_TintColor" };
            // The gradient runs from black to red and from alpha 1 to 0. At time 0.5 it therefore
            // gives (0.5, 0, 0) with alpha 0.5.
            tint.colorAnim.SetKeys(new[] { new GradientColorKey(Color.black, 0f), new GradientColorKey(Color.red, 1f) },
                                   new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(0f, 1f) });
            animator.parameters = new List<VFXMaterialAnimatorParam> { tint };
            go.SetActive(true);

            animator.time = 0.5f;
            Engine.Step();
            var block = new MaterialPropertyBlock();
            // The animator writes through a property block, so the colour is read from the
            // renderer's block and not from its material.
            animator.m_renderer.GetPropertyBlock(block);
            Assert.True(animator.m_renderer.enabled);
            Assert.Equal(new Color(0.5f, 0f, 0f, 0.5f), block.GetColor("_TintColor"));

            // At the end of its time the animator hides the renderer.
            animator.time = 1f;
            Engine.Step();
            Assert.False(animator.m_renderer.enabled);
        }

        [Fact]
        public void ClipEventOfTheBossAnimationStartsTheEmissionListeningForIt()
        {
            var fx = new GameObject("Charge fx");
            // Emission starts off, so only the listener can turn it on.
            var emission = fx.AddComponent<ParticleSystem>().emission;
            emission.enabled = false;
            var onCharge = fx.AddComponent<SetParticleEmissionOnVFXTriggerEvent>();
            onCharge.enableEmission = true;
            // The fx object is not under the boss, so only the SwordCharge event ties the two
            // together.
            onCharge.onVfxTriggerEvent = VFXTrigger.VFXTriggerEvent.SwordCharge;

            var boss = new GameObject("Boss");
            boss.AddComponent<AnimationEventHandler>();
            var clip = new AnimationClip { name = "Charge", length = 1f };
            // The string parameter is the event's enum name. The event fires at 0.5 s, between the
            // checks at 0.4 s and 0.6 s.
            clip.events = new[] { new AnimationEvent { functionName = "OnStartVFX", stringParameter = "SwordCharge", time = 0.5f } };
            boss.AddComponent<Animator>().AddState("Charge").clip = clip;

            Engine.RunFor(0.4f);
            Assert.False(emission.enabled);
            Engine.RunFor(0.2f);
            Assert.True(emission.enabled);
        }

        [Fact]
        public void ThunderWithTwoElementsStrikesItsLastElementWhenTheFirstDelayEnds()
        {
            var thunder = new GameObject("Thunder");
            thunder.SetActive(false);
            var lights = new List<Light>();
            for (int i = 0; i < 2; i++)
            {
                var child = new GameObject("Element" + i);
                child.transform.SetParent(thunder.transform, false);
                var element = child.AddComponent<VFXThunderElement>();
                element.lineColorAnimation = new Gradient();
                element.ActivateObjects = new GameObject[0];
                var light = child.AddComponent<Light>();
                // The lights start off, so their state after the run shows which element struck.
                light.enabled = false;
                lights.Add(light);
                child.AddComponent<LineRenderer>();
            }
            thunder.AddComponent<VFXThunder>();
            thunder.SetActive(true);

            // By 6.1 s the first element's delay has ended: the last element's light is on and the
            // first one's is off.
            Engine.RunFor(6.1f);
            Assert.False(lights[0].enabled);
            Assert.True(lights[1].enabled);
        }

        [Fact]
        public void PlayerScanAddsItsPassAfterEveryMaterialSlotAndGivesThemAllBackWhenItEnds()
        {
            var player = new GameObject("MC");
            // Bones are found or created one level at a time, so shared prefixes are reused. The
            // second path hangs its arm under the bn_root/bn_VertebraeMiddle/bn_VertebraeTop chain
            // made by the first path.
            foreach (var path in new[] { "bn_root/bn_VertebraeMiddle/bn_VertebraeTop/bn_Neck/bn_Head",
                "bn_root/bn_VertebraeMiddle/bn_VertebraeTop/bn_l_Clavicle/bn_l_Shoulder/bn_l_Elbow/bn_l_Wrist/bn_l_Middle_00",
                "bn_root/bn_VertebraeMiddle/bn_VertebraeTop/bn_r_Clavicle/bn_r_Shoulder/bn_r_Elbow/bn_r_Wrist/bn_r_Middle_00",
                "bn_root/bn_Hips/bn_l_Hip/bn_l_Knee/bn_l_Ankle", "bn_root/bn_Hips/bn_r_Hip/bn_r_Knee/bn_r_Ankle" })
            {
                var parent = player.transform;
                foreach (var bone in path.Split('/'))
                {
                    var next = parent.Find(bone);
                    if (next == null) { next = new GameObject(bone).transform; next.SetParent(parent, false); }
                    parent = next;
                }
            }
            var body = new GameObject("Body").AddComponent<SkinnedMeshRenderer>();
            body.transform.SetParent(player.transform, false);
            var skin = new Material(Shader.Find("Skin"));
            var cloth = new Material(Shader.Find("Cloth"));
            // Two material slots, to check that the scan pass goes after every existing slot.
            body.sharedMaterials = new[] { skin, cloth };

            var go = new GameObject("PlayerScan");
            go.SetActive(false);
            var scan = go.AddComponent<PlayerScanEffect>();
            scan.Player = player.transform;
            scan.ScanMaterial = new Material(Shader.Find("Scan"));
            scan.ScanRectHead = new GameObject("Head").AddComponent<ParticleSystem>();
            scan.ScanRectBody = new GameObject("Body").AddComponent<ParticleSystem>();
            scan.ScanRectFootL = new GameObject("FootL").AddComponent<ParticleSystem>();
            scan.ScanRectFootR = new GameObject("FootR").AddComponent<ParticleSystem>();
            scan.ScanRectHandL = new GameObject("HandL").AddComponent<ParticleSystem>();
            scan.ScanRectHandR = new GameObject("HandR").AddComponent<ParticleSystem>();
            scan.ScanSquares = new GameObject("Squares").AddComponent<ParticleSystem>();
            scan.ScanDigits1 = new GameObject("Digits1").AddComponent<DroneScanDigits>();
            scan.ScanDigits2 = new GameObject("Digits2").AddComponent<DroneScanDigits>();
            go.SetActive(true);

            // H held for a single step starts the scan.
            Input.SetKey(KeyCode.H, true);
            Engine.Step();
            Input.SetKey(KeyCode.H, false);
            Assert.True(scan.ScanActive);
            // The scan material is appended after skin and cloth, which keep their slots.
            Assert.Equal(new[] { skin, cloth, scan.ScanMaterial }, body.sharedMaterials);

            Engine.RunFor(2.1f);
            Assert.False(scan.ScanActive);
            // Once the scan ends, the two original materials are given back in their order.
            Assert.Equal(new[] { skin, cloth }, body.sharedMaterials);
        }

        [Fact]
        public void PlayersDodgeInTheArenaShowsItsGhost()
        {
            GameObject ghost = null;
            Arena.Load(() =>
            {
                // The player's dodge effects, as its prefab holds them: the ghost and its material.
                var player = GameObject.FindWithTag("Player");
                var go = new GameObject("DodgeVfx");
                // The handler is built inactive under the player, so it wakes with its ghost,
                // material and lines set. It is then hooked into the player's controller.
                go.SetActive(false);
                go.transform.SetParent(player.transform);
                var vfx = go.AddComponent<DodgeVfxHandler>();
                ghost = new GameObject("Ghost");
                ghost.transform.SetParent(go.transform);
                ghost.AddComponent<MeshRenderer>();
                vfx.mcDodgeGO = ghost;
                vfx.mcDodgeMat = new Material(Shader.Find("Standard"));
                vfx.simpleVfx = new GameObject("SimpleVfx");
                vfx.simpleVfx.transform.SetParent(go.transform);
                vfx.dodgeLines = new Dodgeline[0];
                player.GetComponent<PlayerPawnController>().dodgeVfxHandler = vfx;
                go.SetActive(true);
            }, EDamage.Medium, 10);
            Arena.Fight(false);

            // Dodge enters the dodge state at once. One step later the ghost is shown on the
            // default layer.
            Arena.Player.playerPawnController.Dodge(Vector3.forward, 0f);
            Assert.True(Arena.Player.playerPawnController.dodgeStateOn);
            Engine.Step();

            Assert.True(ghost.activeInHierarchy);
            Assert.Equal(LayerMask.NameToLayer(NORRELIAStrings.layerDefault), ghost.layer);
        }
    }
}
