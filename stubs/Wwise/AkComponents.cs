// Stand-in for the Wwise Unity integration: the components put on game objects.
using UnityEngine;

/// <summary>Marks a game object as a sound emitter.</summary>
public class AkGameObj : MonoBehaviour
{
    public bool isEnvironmentAware = true;
}

/// <summary>Posts its event on a game object and can stop what it started.</summary>
public class AkEvent : MonoBehaviour
{
    public int eventID;
    public uint playingId { get; private set; }

    public void HandleEvent(GameObject in_gameObject) =>
        playingId = AkSoundEngine.PostEvent((uint)eventID, in_gameObject != null ? in_gameObject : gameObject);

    public void Stop(int _transitionDuration, AkCurveInterpolation _curveInterpolation = AkCurveInterpolation.AkCurveInterpolation_Linear)
    {
        if (playingId != 0) AkSoundEngine.StopPlayingID(playingId);
    }
}
