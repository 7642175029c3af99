using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PlatformTests : World
    {
        [Fact]
        public void CameraFadeReachesFullOpacityOverItsTimeEvenWhenTimeIsFrozen()
        {
            var fade = new GameObject("Fade").AddComponent<CameraFade>();
            var image = fade.GetComponent<Image>();
            bool done = false;
            fade.OnFadeOutComplete += () => done = true;
            Time.timeScale = 0f;
            fade.FadeOutIn(1f, 1f, 1f, Color.black);
            Engine.RunFor(0.5f);
            Assert.InRange(image.color.a, 0.01f, 0.999f);
            Assert.False(done);
            Engine.RunFor(0.6f);
            Assert.Equal(1f, image.color.a, 3);
            Assert.True(done);
            Engine.RunFor(2.5f);
            Assert.Equal(0f, image.color.a, 3);
        }

        static SocialManager SteamSocialManager()
        {
            Tweakables.instance.debugSettings.disableSteam = false;
            var social = SocialManager.Instance;
            Engine.Run(3);
            return social;
        }

        static bool Unlocked(string id) => SteamUserStats.GetAchievement(id, out bool achieved) && achieved;

        [Fact]
        public void AGameEventUnlocksItsAchievementOnSteam()
        {
            SteamSocialManager();
            Assert.False(Unlocked("CODE"));
            GameEventManager.AchievementEvent(AchievementEvent.EAchievementEvent.NORRELIACode);
            Assert.True(Unlocked("CODE"));
            // An ending unlocks only within a game played above Normal: with no game running it stays locked.
            GameEventManager.AchievementEvent(AchievementEvent.EAchievementEvent.EndingWing);
            Assert.False(Unlocked("ENDING_WING"));
        }

        [Fact]
        public void ASpeedrunScoreIsUploadedAndReadBackAsARanking()
        {
            var levels = ScriptableObject.CreateInstance<LevelsData>();
            var law = ScriptableObject.CreateInstance<LevelDescription>();
            law.ID = "LAW";
            law._sceneName = "Law";
            levels._levels = new[] { law };
            var go = new GameObject("GlobalGameManager");
            go.SetActive(false);
            go.AddComponent<GlobalGameManager>()._levels = levels;
            go.SetActive(true);
            var game = GlobalGameManager.Instance;
            var social = SteamSocialManager();
            string timesBoard = RankingsMenu.GetLeaderboardID(RankType.TIMES);
            Assert.False(string.IsNullOrEmpty(timesBoard));

            game.StartSpeedrun(GameDifficulty.Medium);
            Assert.True(Engine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Law", 100));
            game.CurrentGameData._currentSpeedrunData.data["LAW"] = new Statistics { _time = 61.5f, _hits = 3 };
            bool reported = false;
            GameEventManager.OnReportScoreSuccess += () => reported = true;
            game.FinishSpeedrun();
            Assert.True(Engine.RunUntil(() => reported, 20));

            IScore[] ranking = null;
            social.LoadScores(timesBoard, scores => ranking = scores, UserScope.Global, new Range(SocialManager.MinRange, SocialManager.GlobalRankingPageSize), false);
            Assert.True(Engine.RunUntil(() => ranking != null, 20));
            var best = Assert.Single(ranking);
            Assert.Equal((long)(61.5f / social.GetTimeMultiplierForSeconds()), best.value);
            Assert.Equal(1, best.rank);
            Assert.Equal(SteamFriends.GetPersonaName(), best.userID);
        }
    }
}
