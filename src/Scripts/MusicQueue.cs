/// <summary>
/// Music pieces MusicController queues; the scene starts with Boss queued.
/// </summary>
public enum MusicQueue
{
    Boss,
    Town,
}
