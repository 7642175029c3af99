/*
 * Posts a start or stop sound event through SoundManager for this object and tracks isPlaying. A
 * missing manager, a null reference or an event ID of 0 skips the post, but the flag still
 * updates.
 */
using UnityEngine;

public class AkSFXElement : MonoBehaviour
{
    [HideInInspector]
    public bool isPlaying = false;
    public float startTime = 0;

    public AkEventReference startEvent;
    public AkEventReference stopEvent;

    public bool loop = false;
    public int playInLoop;

    public void Play()
    {
        if (SoundManager.Instance != null && startEvent != null && startEvent.ID != 0)
        {
            SoundManager.Instance.PostEvent(startEvent.ID, gameObject);
        }    
        
        this.isPlaying = true;
    }

    public void Stop()
    {
        if (SoundManager.Instance != null && stopEvent != null && stopEvent.ID != 0)
        {
            SoundManager.Instance.PostEvent(stopEvent.ID, gameObject);
        }
        
        this.isPlaying = false;
    }
}
