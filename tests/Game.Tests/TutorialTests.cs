using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : World
    {
        [Fact]
        public void DodgePromptShowsAfterItsDelayInLawsPracticeAndGoesOnceThePlayerDodges()
        {
            TutorialManager tutorials = null;
            var dodge = ScriptableObject.CreateInstance<TutoData>();
            dodge.description = "TUTO_DODGE";
            dodge.requiredAction = TutoData.ETutoRequiredAction.Dodge;
            dodge.requiredActionOccurrences = 1;
            dodge.delayBeforeStart = 1f;
            dodge.iconAnim = ScriptableObject.CreateInstance<InputVisual>();
            dodge.iconAnim.framesA = dodge.iconAnim.framesB = dodge.iconAnim.framesC = new[] { new Sprite() };
            Arena.Practice(() =>
            {
                var go = new GameObject("Tutorials");
                go.SetActive(false);
                tutorials = go.AddComponent<TutorialManager>();
                tutorials._screen = new GameObject("Screen", typeof(CanvasGroup));
                tutorials._screen.SetActive(false);
                tutorials._text = new GameObject("Text").AddComponent<Text>();
                tutorials._image = new GameObject("Icon").AddComponent<Image>();
                tutorials._keyboardKeyText = new GameObject("Key").AddComponent<Text>();
                tutorials.tutos = new[] { dodge };
                go.SetActive(true);
            }, EDamage.Medium, 10);
            Assert.False(tutorials._screen.activeSelf);

            Assert.True(Engine.RunUntil(() => tutorials._screen.activeSelf, 90));
            Assert.NotNull(tutorials._text.text);
            GameEventManager.DodgeStart(Arena.Player.gameObject);

            Assert.True(Engine.RunUntil(() => !tutorials._screen.activeSelf, 5));
        }
    }
}
