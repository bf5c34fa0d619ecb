using System.Collections.Generic;
using UnityEngine;

// Plays the most recently queued music that is still queued.
public class MusicController : MonoBehaviour
{
    public static MusicController instance;

    public List<MusicQueue> queue = new List<MusicQueue>();

    void Awake()
    {
        instance = this;
    }

    public void QueueMusic(MusicQueue music)
    {
        queue.Remove(music);
        queue.Add(music);
    }

    public void DequeueMusic(MusicQueue music)
    {
        queue.Remove(music);
    }
}
