/*
 * Tests the game's sound code by posting or triggering sounds and reading the sound engine's list
 * of playing events. Most tests then pass a marker or end an event through AkSoundEngine and step
 * the engine a frame, so the game's callbacks run before the assertions. The cases cover level
 * music and its title, bus volume settings, subtitles, queued dialog, footstep surfaces, pooled
 * one-shot emitters, and the voice language picked in the options menu.
 */
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class AudioTests : World
    {
        [Fact]
        public void ArenaStartPostsTheLevelMusicAndItsMarkerNamesTheTitle()
        {
            var sound = SoundManager.Instance;
            // The ID comes from GetIDFromString on the same name, so it matches whatever ID the
            // game posts for this event.
            var music = new AkEventReference { name = "Play_Music_Arena", ID = AkSoundEngine.GetIDFromString("Play_Music_Arena") };
            LevelSettingsManager.Instance.currentLevelSettings.arenaStartSoundEvent = music;

            // The state change alone must post the arena-start event on the SoundManager's object.
            // Single below throws if no matching event plays, or if more than one does.
            GameEventManager.ChangeGameState(GameState.Path, GameState.Arena);

            var playing = AkSoundEngine.PlayingEvents.Single(e => e.eventID == music.ID && e.gameObject == sound.gameObject);
            Assert.Same(sound.gameObject, playing.gameObject);
            AkSoundEngine.PassMarker(playing.playingID, "TRACK_ARENA");
            // The title is read only after a frame has run, so the marker's callback has reached
            // the SoundManager.
            Engine.Step();
            Assert.Equal("TRACK_ARENA", sound.MusicTitleID);
        }

        [Fact]
        public void BusVolumeSettingReachesItsRtpc()
        {
            var sound = SoundManager.Instance;
            // RunUntil gives up after 120 frames and returns false, so the assert fails rather
            // than hanging. 100 is the music volume expected before any change.
            Assert.True(Engine.RunUntil(() => sound.IsReady && SettingsManager.Instance.IsReady, 120));
            Engine.Step();
            Assert.Equal(100f, sound.GetRTPC(AK.GAME_PARAMETERS.MUSIC_VOLUME));

            // No frame runs between the setting and the read, so the new volume must reach the
            // RTPC at once.
            SettingsManager.Instance.Data._audioSettings.SetBusVolume(AK.GAME_PARAMETERS.MUSIC_VOLUME, 40f);

            Assert.Equal(40f, sound.GetRTPC(AK.GAME_PARAMETERS.MUSIC_VOLUME));
        }

        [Fact]
        public void SubtitleMarkerShowsItsLineUntilTheEventEnds()
        {
            var go = new GameObject("Subtitles");
            var text = new GameObject("Line").AddComponent<Text>();
            // The line's Text sits under the manager's object, and the assertions read the shown
            // line from it.
            text.transform.SetParent(go.transform);
            var subtitles = go.AddComponent<SubtitlesManager>();
            bool shown = false;
            subtitles.SubtitlesShowOn += () => shown = true;
            subtitles.SubtitlesShowOff += () => shown = false;
            var speaker = new GameObject("Speaker");
            SettingsManager.Instance.Data._audioSettings.Subtitles = true;

            uint id = SoundManager.Instance.PostSubtitleEvent("Play_Voice_Line", speaker);
            // The marker's name is used as a text key, and this one is expected to show "Back".
            AkSoundEngine.PassMarker(id, "UI_BACK");
            Engine.Step();
            Assert.True(shown);
            Assert.Equal("Back", text.text);
            Assert.True(SoundManager.Instance.isSubtitlesOn);

            // After the event ends, the flag must clear within one frame, but hiding the line may
            // take up to 240 frames.
            AkSoundEngine.EndEvent(id);
            Engine.Step();
            Assert.False(SoundManager.Instance.isSubtitlesOn);
            Assert.True(Engine.RunUntil(() => !shown, 4 * 60));
        }
    
        [Fact]
        public void DialogQueuePlaysItsLinesOneAfterTheOther()
        {
            var first = new GameObject("LineA").AddComponent<AkSubtitlesEvent>();
            first.stEvent = new AkEventReference { name = "Play_VO_A", ID = 11 };
            var second = new GameObject("LineB").AddComponent<AkSubtitlesEvent>();
            second.stEvent = new AkEventReference { name = "Play_VO_B", ID = 12 };
            var speaker = new GameObject("Speaker");
            var queue = PMDialogsQueue.Instance;

            queue.Play(first, speaker);
            queue.Play(second, speaker);
            // The second line is queued, not posted: exactly one event plays, and it is the first
            // one (ID 11).
            var playing = AkSoundEngine.PlayingEvents.Single();
            Assert.Equal(11u, playing.eventID);

            // Ending the first line and running one frame must start the queued second one (ID
            // 12).
            AkSoundEngine.EndEvent(playing.playingID);
            Engine.Step();
            Assert.Equal(12u, AkSoundEngine.PlayingEvents.Single().eventID);
            AkSoundEngine.EndEvent(AkSoundEngine.PlayingEvents.Single().playingID);
            Engine.Step();
            Assert.False(queue.IsDialogQueueBusy());
        }
    
        /// <summary>
        /// Each call builds a fresh reference, but the IDs come from the name, so two calls with
        /// the same name compare equal.
        /// </summary>
        static AkSwitchReference Surface(string name) =>
            new AkSwitchReference { name = name, GroupID = AkSoundEngine.GetIDFromString("Surface"), ID = AkSoundEngine.GetIDFromString(name) };

        static GameObject Area(string surface)
        {
            var go = new GameObject(surface);
            go.AddComponent<SfxFootstepArea>()._surface = Surface(surface);
            return go;
        }

        [Fact]
        public void FootstepSurfaceFollowsTheLastAreaEnteredThenTheLevelDefault()
        {
            LevelSettingsManager.Instance.currentLevelSettings.defaultFootStep = Surface("Concrete");
            var player = new GameObject("Player");
            player.AddComponent<GameplayObjectOwner>();
            var body = player.AddComponent<BoxCollider>();
            var feet = new GameObject("Feet");
            feet.transform.SetParent(player.transform);
            feet.AddComponent<SfxFootstep>();
            GameObject grass = Area("Grass"), metal = Area("Metal");
            // One frame lets the new components start before the default surface is read from the
            // feet object.
            Engine.Step();
            uint group = AkSoundEngine.GetIDFromString("Surface");
            System.Func<uint> surface = () => SoundManager.Instance.GetSwitch(group, feet);
            Assert.Equal(Surface("Concrete").ID, surface());

            // Trace: entering Grass then Metal gives Metal. Leaving Metal falls back to Grass, and
            // leaving Grass falls back to the level default, Concrete.
            grass.SendMessage("OnTriggerEnter", body);
            metal.SendMessage("OnTriggerEnter", body);
            Assert.Equal(Surface("Metal").ID, surface());
            metal.SendMessage("OnTriggerExit", body);
            Assert.Equal(Surface("Grass").ID, surface());
            grass.SendMessage("OnTriggerExit", body);
            Assert.Equal(Surface("Concrete").ID, surface());
        }
    
        [Fact]
        public void OneShotEmitterIsReusedOnceItsEventEnds()
        {
            var prefab = new GameObject("AkOneShot");
            prefab.AddComponent<AkSpawnEvent>();
            SoundManager.Instance.AkOneShotPrefab = prefab;

            var shot = SoundManager.Instance.PostSpawnEvent(42, new Vector3(1, 2, 3));
            var playing = AkSoundEngine.PlayingEvents.Single(e => e.eventID == 42);
            Assert.Same(shot.gameObject, playing.gameObject);
            Assert.Equal(new Vector3(1, 2, 3), shot.transform.position);
            // While the first shot still plays, a second post must take a different emitter.
            Assert.NotSame(shot, SoundManager.Instance.PostSpawnEvent(43, Vector3.zero));

            AkSoundEngine.EndEvent(playing.playingID);
            // Once its event ends and a frame runs, the emitter is switched off and handed out
            // again for the next post.
            Engine.Step();
            Assert.False(shot.gameObject.activeSelf);
            Assert.Same(shot, SoundManager.Instance.PostSpawnEvent(44, Vector3.zero));
        }
    
        [Fact]
        public void VoiceLanguagePickedInTheOptionsReloadsTheDialogBanksInIt()
        {
            var pad = MenuScene.OpenMainMenu();
            // One DPadDown then Action1 picks the entry after the first in each menu: Options,
            // then Audio.
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("Options"), 120));
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("Audio"), 120));
            MenuScene.Press(pad, Enumerable.Repeat(InputControlType.DPadDown, 5).ToArray()); // past the three volumes, the mix and the subtitles
            Assert.Equal("VoiceLanguage", EventSystem.current.currentSelectedGameObject.name);

            // One step right moves the voice language from the default to French (France).
            MenuScene.Press(pad, InputControlType.DPadRight);

            Assert.Equal("French (France)", SettingsManager.Instance.Data._audioSettings.VoiceLanguage);
            // The sound engine's name for the language has no space before the bracket, unlike the
            // setting's name.
            Assert.Equal("French(France)", AkSoundEngine.GetCurrentLanguage());
            Assert.True(AkSoundEngine.IsBankLoaded("MENU_SOUNDBANK")); // the menu's dialog bank
        }

        [Fact]
        public void OneShotEmitterReusedAtFullVolumeAfterAQuieterShotPlaysAtFullVolume()
        {
            var prefab = new GameObject("AkOneShot");
            prefab.AddComponent<AkSpawnEvent>();
            SoundManager.Instance.AkOneShotPrefab = prefab;
            // The volumes are read from AkSoundEngine's private static field busVolumes. If that
            // field is renamed, GetField returns null and the test fails with a
            // NullReferenceException.
            var busVolumes = (System.Collections.Generic.Dictionary<GameObject, float>)typeof(AkSoundEngine)
                .GetField("busVolumes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);

            var quiet = AkSpawnEvent.PostSpawnEvent(42, Vector3.zero, 0.5f);
            Assert.Equal(0.5f, busVolumes[quiet.gameObject]);
            AkSoundEngine.EndEvent(AkSoundEngine.PlayingEvents.Single(e => e.eventID == 42).playingID);
            Engine.Step();

            // The emitter reused after the quiet shot must go back to full volume (1), not keep
            // 0.5.
            Assert.Same(quiet, AkSpawnEvent.PostSpawnEvent(43, Vector3.zero));
            Assert.Equal(1f, busVolumes[quiet.gameObject]);
        }
    }
}
