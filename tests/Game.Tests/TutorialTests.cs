/*
 * Builds a TutorialManager with a single dodge prompt and runs it in a practice fight. It checks
 * that the prompt appears after its delay and goes once the dodge button is tapped, and that a
 * hard practice shows no prompt at all.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : World
    {
        static TutoData Dodge()
        {
            // A prompt that needs one dodge and waits 2 s. Its three icon frame sets share one
            // single-sprite array, so the icon always has a frame to show.
            var dodge = ScriptableObject.CreateInstance<TutoData>();
            dodge.description = "TUTO_DODGE";
            dodge.requiredAction = TutoData.ETutoRequiredAction.Dodge;
            dodge.requiredActionOccurrences = 1;
            dodge.delayBeforeStart = 2f;
            dodge.iconAnim = ScriptableObject.CreateInstance<InputVisual>();
            dodge.iconAnim.framesA = dodge.iconAnim.framesB = dodge.iconAnim.framesC = new[] { new Sprite() };
            return dodge;
        }

        // The level's tutorial screen with its prompts.
        static System.Action Tutorials(TutoData tuto, System.Action<TutorialManager> made) => () =>
            {
                // The object stays inactive until every field is set, because Unity holds back
                // Awake and OnEnable of components added to an inactive object until it is
                // activated. The screen itself starts hidden.
                var go = new GameObject("Tutorials");
                go.SetActive(false);
                var tutorials = go.AddComponent<TutorialManager>();
                tutorials._screen = new GameObject("Screen", typeof(CanvasGroup));
                tutorials._screen.SetActive(false);
                tutorials._text = new GameObject("Text").AddComponent<Text>();
                tutorials._image = new GameObject("Icon").AddComponent<Image>();
                tutorials._keyboardKeyText = new GameObject("Key").AddComponent<Text>();
                tutorials.tutos = new[] { tuto };
                go.SetActive(true);
                made(tutorials);
            };

        [Fact]
        public void DodgePromptShowsAfterItsDelayInLawsPracticeAndGoesOnceThePlayerTapsDodge()
        {
            TutorialManager tutorials = null;
            var pad = new InControl.InputDevice("Gamepad");
            InControl.InputManager.AttachDevice(pad);
            // Practice runs the factory and hands the manager back through the callback, so
            // tutorials is only set once this call returns.
            Arena.Practice(Tutorials(Dodge(), t => tutorials = t), EDamage.Medium, 10);
            Assert.False(tutorials._screen.activeSelf);

            Assert.True(Engine.RunUntil(() => tutorials._screen.activeSelf, 90));
            Assert.NotNull(tutorials._text.text);
            // Action1 held for a single step is the dodge tap the prompt waits for.
            pad.SetControl(InControl.InputControlType.Action1, true);
            Engine.Step();
            pad.SetControl(InControl.InputControlType.Action1, false);

            Assert.True(Engine.RunUntil(() => !tutorials._screen.activeSelf, 5));
        }

        [Fact]
        public void NoPromptInAHardPractice()
        {
            TutorialManager tutorials = null;
            Arena.Practice(GameDifficulty.Hard, Tutorials(Dodge(), t => tutorials = t), EDamage.Medium, 10);
            Assert.Equal(GameState.Arena, GameManager.Instance.gameState);
            Assert.Equal(GameDifficulty.Hard, GameManager.Instance.CurrentDifficulty);

            // RunUntil gives false when the condition never holds within the 120 steps, so the
            // prompt must stay hidden that whole time.
            Assert.False(Engine.RunUntil(() => tutorials._screen.activeSelf, 120));
        }
    }
}
