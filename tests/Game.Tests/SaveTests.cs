/*
 * Exercises saving and loading in the save folder under Application.persistentDataPath: settings
 * go to Settings.xml, and game slots and practice records go to Game.data. It also covers ranking,
 * localisation and the SerializationHelper formats. Between steps, each check rebuilds state,
 * either by clearing SettingsManager's static field or by calling Reload, so it reads what was
 * written to disk.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : World
    {
        /// <summary>
        /// Clearing the private static _instance makes the next Instance access create a new
        /// SettingsManager. This is how a test simulates a restart.
        /// </summary>
        static SettingsManager NewSettingsManager()
        {
            var field = typeof(SettingsManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            field.SetValue(null, null);
            return SettingsManager.Instance;
        }

        /// <summary>
        /// Builds a manager that knows one level, LAW, with practice available. _levels is set
        /// while the object is inactive and the object is activated only afterwards, so the levels
        /// are in place when activation runs.
        /// </summary>
        static GlobalGameManager NewGlobalGameManager()
        {
            var levels = ScriptableObject.CreateInstance<LevelsData>();
            var law = ScriptableObject.CreateInstance<LevelDescription>();
            law.ID = "LAW";
            law._sceneName = "Law";
            law._practiceAvailable = true;
            levels._levels = new[] { law };
            var go = new GameObject("GlobalGameManager");
            go.SetActive(false);
            go.AddComponent<GlobalGameManager>()._levels = levels;
            go.SetActive(true);
            return GlobalGameManager.Instance;
        }

        [Fact]
        public void ChangedSettingsAreSavedToSettingsXmlAndReadBackByANewSettingsManager()
        {
            SettingsManager settings = NewSettingsManager();
            Assert.True(settings.Data._firstTime);
            settings.Data._graphicsSettings.DisplayHUD = false;
            settings.Data._inputSettings.ReticleMode = ReticleControlType.Radial;
            // NotifyChange marks the edits made straight on Data, and SaveIfChanged then writes
            // them out.
            settings.NotifyChange();
            settings.SaveIfChanged();

            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Settings.xml")));
            SettingsManager reread = NewSettingsManager();
            Assert.NotSame(settings, reread);
            Assert.False(reread.Data._graphicsSettings.DisplayHUD);
            Assert.Equal(ReticleControlType.Radial, reread.Data._inputSettings.ReticleMode);
        }

        [Fact]
        public void NewGameSlotIsSavedInGameDataFoundAfterReloadThenDeleted()
        {
            GlobalGameManager ggm = NewGlobalGameManager();
            ggm.NewGame(GameMode.Story, GameDifficulty.Hard);
            int id = ggm.CurrentGameSlot._id;
            ggm.Save();
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Game.data")));

            ggm.Reload();
            Assert.Contains(id, ggm.GlobalGameData.AllGameSlot);
            // LAW is the only level known, so it is the level expected in the reloaded slot.
            Assert.Equal("LAW", ggm.GlobalGameData.GameSlots[id]._gameData._currentLevel);
            Assert.Equal(GameDifficulty.Hard, ggm.GlobalGameData.GameSlots[id]._gameData._gameDifficulty);

            // Deleting and then reloading must remove the slot from the saved data and leave its
            // id free.
            ggm.DeleteGameSlot(id);
            ggm.Reload();
            Assert.DoesNotContain(id, ggm.GlobalGameData.AllGameSlot);
            Assert.True(ggm.IsFreeSlot(id));
        }

        [Fact]
        public void PracticeBestStatisticsSurviveSaveAndReload()
        {
            GlobalGameManager ggm = NewGlobalGameManager();
            // The second run is faster but has more KOs and hits. The expected best of time 150,
            // KO 1 and hits 30 shows that each figure keeps its own lowest value, rather than all
            // three coming from one whole run.
            ggm.RecordBoss("LAW", GameDifficulty.Medium, new Statistics { _time = 200f, _KO = 1, _hits = 30 });
            ggm.RecordBoss("LAW", GameDifficulty.Medium, new Statistics { _time = 150f, _KO = 2, _hits = 40 });
            ggm.Save();

            ggm.Reload();
            Statistics best = ggm.GlobalGameData._unlockedLevels["LAW"]._statistics[GameDifficulty.Medium];
            Assert.Equal(150f, best._time);
            Assert.Equal(1, best._KO);
            Assert.Equal(30, best._hits);
            Assert.True(ggm.GlobalGameData.IsPracticeAvailable());
        }

        [Fact]
        public void AnUnreadableGameDataStartsAFreshSave()
        {
            GlobalGameManager ggm = NewGlobalGameManager();
            ggm.NewGame(GameMode.Story, GameDifficulty.Medium);
            // Overwriting Game.data with plain text makes it unreadable. The reload must then fall
            // back to empty data, with no slots and a current slot of -1.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "Game.data"), "not a save");

            ggm.Reload();

            Assert.NotNull(ggm.GlobalGameData);
            Assert.Empty(ggm.GlobalGameData.AllGameSlot);
            Assert.Equal(-1, ggm.GlobalGameData._currentGameSlot);
        }

        [Fact]
        public void FightStatisticsAreRankedAgainstTheRankingsData()
        {
            // Called for its side effect of creating the GlobalGameManager instance; the returned
            // manager is not needed.
            NewGlobalGameManager();
            var ranking = new GameRanking(new Statistics { _time = 150f, _KO = 0, _hits = 20 }, "LAW", GameDifficulty.Medium);

            // A time of 150, no KO and 20 hits rank S, S and A. The overall rank comes out as A,
            // the lowest of the three.
            Assert.Equal(GameRanking.Rank.S, ranking.clearTimeRank);
            Assert.Equal(GameRanking.Rank.S, ranking.koRank);
            Assert.Equal(GameRanking.Rank.A, ranking.hitsRank);
            Assert.Equal(GameRanking.Rank.A, ranking.globalRank);
        }

        [Fact]
        public void LocalisedTextChangesWithTheLanguage()
        {
            SettingsManager settings = NewSettingsManager();
            string changedTo = null;
            // The handler records the language it is given, to check that setting Language on the
            // settings data raises LanguageChanged.
            LocalizationManager.Instance.LanguageChanged += language => changedTo = language;
            settings.Data._graphicsSettings.Language = "EN";
            Assert.Equal("Practice", LocalizationManager.Instance.GetText("UI_PRACTICE"));

            settings.Data._graphicsSettings.Language = "FR";

            Assert.Equal("FR", changedTo);
            Assert.Equal("Entraînement", LocalizationManager.Instance.GetText("UI_PRACTICE"));
            Assert.Equal("UNKNOWN_ID", LocalizationManager.Instance.GetText("UNKNOWN_ID"));
        }

        [Fact]
        public void ObjectsSerializedToBytesHoldJustTheirDataAndReadBackWhole()
        {
            var stats = new Statistics { _time = 12.5f, _hits = 3, _KO = 1 };
            byte[] xml = SerializationHelper.XMLSerialize(stats, 4096);
            Assert.Equal(3, ((Statistics)SerializationHelper.XMLDeserialize(xml, typeof(Statistics)))._hits);

            // With no encryption, the bytes must equal the plain Serialize output.
            byte[] binary = SerializationHelper.EncryptAndSerializeNoCrypting(stats, 4096);
            Assert.Equal(binary, SerializationHelper.Serialize(stats));

            string path = Path.Combine(Application.persistentDataPath, "Statistics.data");
            // Writing to a file and serializing to memory with the same key must give identical
            // bytes.
            SerializationHelper.EncryptAndSerialize(path, stats, "SAVE_KEY");
            Assert.Equal(File.ReadAllBytes(path), SerializationHelper.EncryptAndSerialize(stats, 4096, "SAVE_KEY"));

            // The accented level name checks that a full-serializer round trip keeps non-ASCII
            // characters.
            var data = new GameDataInfo { _currentLevel = "CRÉDITS" };
            byte[] json = SerializationHelper.EncryptAndSerializeFullSerializer(data);
            Assert.Equal("CRÉDITS", ((GameDataInfo)SerializationHelper.DecryptAndDeserializeFullSerializer(json))._currentLevel);
        }
    }
}
