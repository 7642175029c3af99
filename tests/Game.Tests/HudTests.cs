/*
 * Builds a bare HUD controller out of generated UI images and loads it into an arena fight. It
 * then checks how the player's life slots and the boss's shield bar resize. Each test keeps the
 * controller from the load callback, changes HP or lands a sword hit, steps the engine, and reads
 * sizeDelta.x of the bar transforms.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HudTests : World
    {
        /// <summary>
        /// Each image is a child of the HUD object, uses the HUD shader's material and is 10 high;
        /// its width is 100 unless a caller passes another.
        /// </summary>
        static Image Image(GameObject parent, float width = 100f)
        {
            var go = new GameObject("Image", typeof(RectTransform));
            go.transform.SetParent(parent.transform);
            var image = go.AddComponent<Image>();
            image.material = new Material(Shader.Find("UI/HUD"));
            image.rectTransform.sizeDelta = new Vector2(width, 10f);
            return image;
        }

        static Image[] Images(GameObject parent, int count)
        {
            var images = new Image[count];
            for (int i = 0; i < count; i++) images[i] = Image(parent);
            return images;
        }

        // The in-game HUD's graphics: the player's panel (three life and heal slots, the credit pips) and the boss's.
        static HUDGraphicsController Hud()
        {
            var hud = new GameObject("HUD", typeof(RectTransform));
            var graphics = hud.AddComponent<HUDGraphicsController>();
            // The player's bgTrRef is built 90 wide while the slots are 100 wide; the tests expect
            // a full slot to measure 90, the reference's width, not the slots' own width.
            graphics.mc = new HUDGraphicsController.MCPanel
            {
                backgroundGlow = Image(hud), bgTrRef = Image(hud, 90f).rectTransform, lifeSlots = Images(hud, 3), healSlots = Images(hud, 3),
                phases = new HUDGraphicsController.PhasesPanel { phasesSlots = Images(hud, 3) },
            };
            graphics.npc = new HUDGraphicsController.NPCPanel
            {
                backgroundGlow = Image(hud), bgTrRef = Image(hud).rectTransform, lifeTr = Image(hud).rectTransform, lifeGhostTr = Image(hud).rectTransform,
                shieldTr = Image(hud).rectTransform, shieldGhostTr = Image(hud).rectTransform, phases = new HUDGraphicsController.PhasesPanel { phasesSlots = Images(hud, 5) },
            };
            // The heal test depends on this delay, which keeps the bar still for a while before it
            // grows back.
            var handler = hud.AddComponent<HUDMcLifeBarHandler>();
            handler._delay = 0.2f;
            handler._animSpeed = 1f;
            hud.AddComponent<HUDNpcLifeBarHandler>();
            return graphics;
        }

        [Fact]
        public void PlayerLifeBarShrinksToTheHPLeft()
        {
            HUDGraphicsController hud = null;
            Arena.Load(() => hud = Hud(), EDamage.Medium, 10);
            Arena.Fight(false);
            var player = Arena.Player;

            // With three slots sharing maxHP, half HP fills 1.5 slots: slot 0 is full at 90, slot
            // 1 is half at 45 and slot 2 is empty.
            player.damageable.hp = player.damageable.maxHP / 2f;
            Engine.Run(2);

            float Width(int slot) => hud.mc.lifeSlots[slot].rectTransform.sizeDelta.x;
            Assert.Equal(90f, Width(0));
            Assert.Equal(45f, Width(1));
            Assert.Equal(0f, Width(2));
        }

        [Fact]
        public void HealedPlayerLifeBarGrowsBackAfterItsDelay()
        {
            HUDGraphicsController hud = null;
            Arena.Load(() => hud = Hud(), EDamage.Medium, 10);
            Arena.Fight(false);
            var player = Arena.Player;
            // A third of maxHP leaves only slot 0 filled; 120 steps give slot 1 time to finish
            // shrinking to 0 before the heal.
            player.damageable.hp = player.damageable.maxHP / 3f;
            Engine.Run(120);
            float Width(int slot) => hud.mc.lifeSlots[slot].rectTransform.sizeDelta.x;
            Assert.Equal(0f, Width(1), 3);

            player.damageable.GiveFullHP();
            Engine.Run(5);
            // Five steps after the full heal, slot 1 is still empty because the handler's delay
            // has not run out.
            Assert.Equal(0f, Width(1), 3);

            Assert.True(Engine.RunUntil(() => Width(2) == 90f, 300));
            Assert.Equal(90f, Width(1));
        }

        [Fact]
        public void BossShieldBarShrinksWithASwordHitOutsideCloseCombat()
        {
            HUDGraphicsController hud = null;
            Arena.Load(() => hud = Hud(), EDamage.Medium, 10);
            Arena.Fight(false);
            var boss = Arena.Boss;
            Assert.Equal(0f, hud.npc.shieldTr.sizeDelta.x);

            Arena.SwordHit();
            Engine.Step();
            float shieldLeft = boss.aiPawnController.GetShieldPercentage();
            Assert.True(shieldLeft < 1f);
            // The shield bar moves left by the lost share of 100: a shield at 0.75 gives (1 -
            // 0.75) * -100 = -25, and a full shield gives 0.
            Assert.Equal((1f - shieldLeft) * -100f, hud.npc.shieldTr.sizeDelta.x, 3);
            Assert.Equal(0f, hud.npc.lifeTr.sizeDelta.x);
        }
    }
}
