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
            var fade = go.AddComponent<VFXLightIntensityFade>();
            fade.MinIntensity = fade.MaxIntensity = 4f;
            fade.MinDuration = fade.MaxDuration = 1f;
            var light = go.GetComponent<Light>();

            go.SetActive(true);
            Engine.RunFor(0.5f);
            Assert.InRange(light.intensity, 1.8f, 2.2f);
            Assert.True(go.activeSelf);

            Engine.RunFor(0.6f);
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
            tint.colorAnim.SetKeys(new[] { new GradientColorKey(Color.black, 0f), new GradientColorKey(Color.red, 1f) },
                                   new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(0f, 1f) });
            animator.parameters = new List<VFXMaterialAnimatorParam> { tint };
            go.SetActive(true);

            animator.time = 0.5f;
            Engine.Step();
            var block = new MaterialPropertyBlock();
            animator.m_renderer.GetPropertyBlock(block);
            Assert.True(animator.m_renderer.enabled);
            Assert.Equal(new Color(0.5f, 0f, 0f, 0.5f), block.GetColor("_TintColor"));

            animator.time = 1f;
            Engine.Step();
            Assert.False(animator.m_renderer.enabled);
        }

        [Fact]
        public void ClipEventOfTheBossAnimationStartsTheEmissionListeningForIt()
        {
            var fx = new GameObject("Charge fx");
            var emission = fx.AddComponent<ParticleSystem>().emission;
            emission.enabled = false;
            var onCharge = fx.AddComponent<SetParticleEmissionOnVFXTriggerEvent>();
            onCharge.enableEmission = true;
            onCharge.onVfxTriggerEvent = VFXTrigger.VFXTriggerEvent.SwordCharge;

            var boss = new GameObject("Boss");
            boss.AddComponent<AnimationEventHandler>();
            var clip = new AnimationClip { name = "Charge", length = 1f };
            clip.events = new[] { new AnimationEvent { functionName = "OnStartVFX", stringParameter = "SwordCharge", time = 0.5f } };
            boss.AddComponent<Animator>().AddState("Charge").clip = clip;

            Engine.RunFor(0.4f);
            Assert.False(emission.enabled);
            Engine.RunFor(0.2f);
            Assert.True(emission.enabled);
        }
    }
}
