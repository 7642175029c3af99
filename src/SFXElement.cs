/*
 * Drives the AudioSource on the same object. Stop halts it, reapplies volume and turns playOnAwake
 * off. It also copies the loop field onto the source, and that setting decides whether the next
 * Play loops with Play or fires PlayOneShot.
 */
using UnityEngine;

public class SFXElement : MonoBehaviour
{
    [HideInInspector]
    public bool isPlaying = false;
    public float startTime = 0;


    public bool loop = false;
    public int playInLoop;

    [Range(0f, 1f)]
    public float volume = 1;

    public void Play()
    {
        // Returns early only while both the flag and the source report playing, so a finished
        // one-shot can be played again.
        if (this.isPlaying && this.GetComponent<AudioSource>().isPlaying)
            return;
        this.isPlaying = true;
        if (this.GetComponent<AudioSource>().loop)
        {
            this.GetComponent<AudioSource>().Play();
        }
        else
        {
            this.GetComponent<AudioSource>().PlayOneShot(this.GetComponent<AudioSource>().clip);
        }
    }


    public void Stop()
    {
        this.isPlaying = false;
        this.GetComponent<AudioSource>().Stop();

        this.InitVolume();

        if (this.loop)
        {
            this.GetComponent<AudioSource>().loop = true;
        }
        else
        {
            this.GetComponent<AudioSource>().loop = false;
        }
    }


    public void InitVolume()
    {
        if (this.GetComponent<AudioSource>())
        {
            this.GetComponent<AudioSource>().playOnAwake = false;
        }

        this.GetComponent<AudioSource>().volume = volume;
    }
}
