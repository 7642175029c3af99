using CinemaDirector;

/// <summary>
/// The timeline genres under which the game's own cutscene items are offered. Each of them acts on the actor of
/// its track, so all sit on actor tracks: NotPlayable for the non-interactive sequences, Playable for those the
/// player takes part in, Scenes for the standalone work scenes.
/// </summary>
public static class CinemaGlobalSettings
{
    public const CutsceneItemGenre NotPlayable = CutsceneItemGenre.ActorItem;
    public const CutsceneItemGenre Playable = CutsceneItemGenre.ActorItem;
    public const CutsceneItemGenre Scenes = CutsceneItemGenre.ActorItem;
}
