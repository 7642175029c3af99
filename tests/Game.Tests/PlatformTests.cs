/*
 * Exercises platform-facing behaviour. It covers the camera fade and colour tweens against frozen
 * or unfocused time, Steam achievements, leaderboard upload and read-back, DLC-gated levels, and
 * the first-run language taken from the Steam client. Each test builds the few objects it needs,
 * drives frames through Engine and checks the visible result. The local Steam score cache is
 * tested directly through SteamSocial.ValidateScores.
 */
using System.Collections.Generic;
using System.Linq;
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
            // With timeScale at 0 the fade still advances as Engine runs frames, so its progress
            // cannot be driven by scaled time.
            Time.timeScale = 0f;
            fade.FadeOutIn(1f, 1f, 1f, Color.black);
            // Half a second into a one-second fade-out the alpha must sit strictly between
            // transparent and opaque, and the completion event must not have fired yet.
            Engine.RunFor(0.5f);
            Assert.InRange(image.color.a, 0.01f, 0.999f);
            Assert.False(done);
            // At 1.1 s the fade-out is over: alpha is 1 within three decimals and
            // OnFadeOutComplete has set done.
            Engine.RunFor(0.6f);
            Assert.Equal(1f, image.color.a, 3);
            Assert.True(done);
            // Another 2.5 s gives the rest of the sequence time to finish, so the image is fully
            // transparent again.
            Engine.RunFor(2.5f);
            Assert.Equal(0f, image.color.a, 3);
        }

        [Fact]
        public void AFadeFreezesWhileTheGameIsNotFocusedAndGoesOnAfter()
        {
            var fade = new GameObject("Fade").AddComponent<CameraFade>();
            var image = fade.GetComponent<Image>();
            bool done = false;
            fade.OnFadeInComplete += () => done = true;
            fade.FadeIn(1f, Color.black);
            Engine.RunFor(0.3f);
            // Switching the sub-state to NotFocused must stop the fade's progress. The single Step
            // lets the change take hold before the alpha is sampled.
            GameEventManager.ChangeGameSubState(GameSubState.NotFocused);
            Engine.Step();
            float frozen = image.color.a;
            Assert.InRange(frozen, 0.01f, 0.999f);
            // Two further seconds leave the alpha unchanged. That time is not counted toward the
            // fade, so it has not completed.
            Engine.RunFor(2f);
            Assert.Equal(frozen, image.color.a, 3);
            Assert.False(done);
            GameEventManager.ChangeGameSubState(GameSubState.Normal);
            // Only 0.3 s ran before the freeze, and 0.8 s afterwards completes the one-second
            // fade. This shows the frozen stretch was skipped and not added.
            Engine.RunFor(0.8f);
            Assert.Equal(0f, image.color.a, 3);
            Assert.True(done);
        }

        [Fact]
        public void AColourReceiverTweensItsMaterialColourWhenSwitchedOnAndOff()
        {
            // The MeshRenderer is added at construction. The object is then kept inactive so the
            // receiver's fields are all set before its start-up reads them.
            var go = new GameObject("Lamp", typeof(MeshRenderer));
            go.SetActive(false);
            var receiver = go.AddComponent<ColorReceiver>();
            receiver.interruptor = go.AddComponent<Interruptor>();
            receiver.colorName = "_EmissionColor";
            receiver.colorOn = Color.red;
            receiver.useColorOff = true;
            receiver.colorOff = Color.blue;
            receiver.switchTime = 1f;
            go.SetActive(true);
            // Reading .material gives this renderer its own material instance. The emission colour
            // is set to black so the tween starts from a known value.
            var material = go.GetComponent<MeshRenderer>().material;
            material.SetColor("_EmissionColor", Color.black);

            receiver.interruptor.TurnOn();
            Engine.RunFor(0.5f);
            // Halfway through a one-second switch from black to red, the red channel is about 0.5,
            // hence the 0.3–0.7 window.
            Assert.InRange(material.GetColor("_EmissionColor").r, 0.3f, 0.7f);
            Engine.RunFor(0.6f);
            Assert.Equal(Color.red, material.GetColor("_EmissionColor"));
            // useColorOff is set, so turning off tweens to colorOff (blue) instead of back to the
            // starting colour.
            receiver.interruptor.TurnOff();
            Engine.RunFor(1.1f);
            Assert.Equal(Color.blue, material.GetColor("_EmissionColor"));
        }

        /// <summary>
        /// Touching Instance creates the social manager, and three frames let its frame-driven
        /// start-up run before tests call it.
        /// </summary>
        static SocialManager SteamSocialManager()
        {
            var social = SocialManager.Instance;
            Engine.Run(3);
            return social;
        }

        /// <summary>
        /// Builds a global manager whose only level is LAW in scene "Law". The object stays
        /// inactive until _levels is assigned.
        /// </summary>
        static GlobalGameManager Game()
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
            return GlobalGameManager.Instance;
        }

        /// <summary>
        /// GetAchievement returns false when the query fails, so an achievement counts as unlocked
        /// only when the call succeeds and reports it achieved.
        /// </summary>
        static bool Unlocked(string id) => SteamUserStats.GetAchievement(id, out bool achieved) && achieved;

        [Fact]
        public void AGameEventUnlocksItsAchievementOnSteam()
        {
            SteamSocialManager();
            Assert.False(Unlocked("CODE"));
            // The NORRELIACode event must map to the Steam achievement "CODE" and unlock it at
            // once.
            GameEventManager.AchievementEvent(AchievementEvent.EAchievementEvent.NORRELIACode);
            Assert.True(Unlocked("CODE"));
            // An ending unlocks only within a game played above Normal: with no game running it stays locked.
            GameEventManager.AchievementEvent(AchievementEvent.EAchievementEvent.EndingWing);
            Assert.False(Unlocked("ENDING_WING"));
        }

        [Fact]
        public void ASpeedrunScoreIsUploadedAndReadBackAsARanking()
        {
            var game = Game();
            var social = SteamSocialManager();
            // The TIMES ranking must have a leaderboard id, or the upload and read-back below
            // would have no board to use.
            string timesBoard = RankingsMenu.GetLeaderboardID(RankType.TIMES);
            Assert.False(string.IsNullOrEmpty(timesBoard));

            game.StartSpeedrun(GameDifficulty.Medium);
            Assert.True(Engine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Law", 100));
            // The LAW entry of the current speedrun is overwritten with a known time of 61.5 s and
            // 3 hits before finishing, so the uploaded value is predictable.
            game.CurrentGameData._currentSpeedrunData.data["LAW"] = new Statistics { _time = 61.5f, _hits = 3 };
            bool reported = false;
            GameEventManager.OnReportScoreSuccess += () => reported = true;
            game.FinishSpeedrun();
            Assert.True(Engine.RunUntil(() => reported, 20));

            IScore[] ranking = null;
            // Asks for the first global page, from MinRange up to the page size, and waits for the
            // callback to fill ranking.
            social.LoadScores(timesBoard, scores => ranking = scores, UserScope.Global, new Range(SocialManager.MinRange, SocialManager.GlobalRankingPageSize), false);
            Assert.True(Engine.RunUntil(() => ranking != null, 20));
            var best = Assert.Single(ranking);
            // The stored score is the time divided by the manager's time multiplier and cast to
            // long, which truncates toward zero. Being the only score, it ranks first under the
            // local persona name.
            Assert.Equal((long)(61.5f / social.GetTimeMultiplierForSeconds()), best.value);
            Assert.Equal(1, best.rank);
            Assert.Equal(SteamFriends.GetPersonaName(), best.userID);
        }

        [Fact]
        public void TheDlcBossLevelsStayLockedWhileTheDlcIsNotOwned()
        {
            var dlc = new AppId_t(567810);
            // Registers a DLC id with a name, so the social manager sees a known but unowned DLC.
            SteamStandIn.Dlc.Add(new KeyValuePair<AppId_t, string>(dlc, "DLC"));
            var game = Game();
            var social = SteamSocialManager();
            var levels = game.GlobalGameData._unlockedLevels;

            // Listed but not owned reads as AVAILABLE, and in that state CheckDLCBossStates
            // unlocks neither DLC level.
            Assert.Equal(DLCState.AVAILABLE, social.GetBernardDLCState());
            game.CheckDLCBossStates(social.GetBernardDLCState());
            Assert.False(levels.ContainsKey("AVENGER"));
            Assert.False(levels.ContainsKey("BERNARD"));

            // Once the DLC is owned the state reads INSTALLED. Only AVENGER is then added to the
            // unlocked levels.
            SteamStandIn.SetDlcOwned(dlc, true);
            Assert.Equal(DLCState.INSTALLED, social.GetBernardDLCState());
            game.CheckDLCBossStates(social.GetBernardDLCState());
            Assert.True(levels.ContainsKey("AVENGER"));
            // The second boss waits for the first to be beaten.
            Assert.False(levels.ContainsKey("BERNARD"));
        }

        [Fact]
        public void ACachedBestNotYetOnTheServerIsInsertedInItsPlaceAndTheRowsBelowMoveDown()
        {
            var steam = new SteamSocial();
            // The cached best is a score of 150 for the local Steam user, held under board "1"
            // with no details.
            var mine = new LeaderboardEntry_t { m_steamIDUser = Steamworks.SteamUser.GetSteamID(), m_nScore = 150 };
            steam.NewBestScore("1", new SteamScore.LeaderboardEntryWithDetails(mine, new int[0]));
            // The server page holds scores 100, 200 and 300 at ranks 1–3, so 150 belongs between
            // the first two rows.
            var page = new[] { SteamScore.GetDummyScore("a", 1, 100), SteamScore.GetDummyScore("b", 2, 200), SteamScore.GetDummyScore("c", 3, 300) };

            // Validation returns true and grows the page from three rows to four. The local entry
            // goes second, the rows below shift down and are renumbered 1–4, and the cached
            // entry's global rank becomes 2.
            Assert.True(steam.ValidateScores("1", ref page, true, true, true, UserScope.Global, out SteamScore local, false));
            Assert.Equal(new[] { "a", SteamFriends.GetPersonaName(), "b", "c" }, page.Select(p => p.userID));
            Assert.Equal(new[] { 1, 2, 3, 4 }, page.Select(p => p.rank));
            Assert.Equal(2, steam.bestScores["1"].leaderboardEntry.m_nGlobalRank);
        }

        [Fact]
        public void OnAFirstRunTheTextAndVoiceLanguagesFollowTheSteamClient()
        {
            // On a first run the Steam client language "french" must become text language "FR" and
            // voice language "French (France)".
            SteamStandIn.GameLanguage = "french";
            var settings = SettingsManager.Instance;
            Assert.True(settings.Data._firstTime);
            Assert.Equal("FR", settings.Data._graphicsSettings.Language);
            Assert.Equal("French (France)", settings.Data._audioSettings.VoiceLanguage);
        }

        [Fact]
        public void AForcedInsertOfACachedBestThatFitsInsideThePageListsThePlayerOnceAtItsRank()
        {
            var steam = new SteamSocial();
            var mine = new LeaderboardEntry_t { m_steamIDUser = Steamworks.SteamUser.GetSteamID(), m_nScore = 150 };
            steam.NewBestScore("1", new SteamScore.LeaderboardEntryWithDetails(mine, new int[0]));
            var page = new[] { SteamScore.GetDummyScore("a", 1, 100), SteamScore.GetDummyScore("b", 2, 200), SteamScore.GetDummyScore("c", 3, 300) };

            // This call changes the fourth and last flags from the previous test. The page must
            // still list the player exactly once, at rank 2, with no duplicate row.
            Assert.True(steam.ValidateScores("1", ref page, true, false, true, UserScope.Global, out SteamScore local, true));
            Assert.Equal(new[] { "a", SteamFriends.GetPersonaName(), "b", "c" }, page.Select(p => p.userID));
            Assert.Equal(new[] { 1, 2, 3, 4 }, page.Select(p => p.rank));
            Assert.Equal(2, steam.bestScores["1"].leaderboardEntry.m_nGlobalRank);
        }
    }
}
