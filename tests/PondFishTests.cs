using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene at a time, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PondFishTests
{
    readonly Scene _scene = new Scene();
    readonly PondFish _fish;

    public PondFishTests()
    {
        _fish = _scene.fish;
    }

    Vector3 Position
    {
        get { return _fish.transform.position; }
    }

    // Starts the level, then sends what the level's drain sends; tells whether the fisherman's cutscene came to be active.
    bool Drain()
    {
        _scene.Run(Scene.Frame);
        _scene.messenger.Send("level4", "drainpond");
        return _scene.RunUntil(() => _fish.fishermanCutsceneTrigger.gameObject.activeInHierarchy, 10f);
    }

    [Fact]
    public void SwimsToAnotherSwimPointFacingTheWayItSwims()
    {
        _scene.Run(_fish.idleTime + _fish.swimTime + 0.1f);

        Assert.Contains(_fish.swimPoints.Skip(1), point => Vector3.Distance(point.position, Position) < 0.2f);
        Assert.True(_fish.sprites.transform.localScale.x < 0f);
        Assert.Contains(_fish.GetComponent<AudioSource>().played.Single(), _fish.fishSwim);
    }

    [Fact]
    public void SinksUnderTheIceAndComesBackUpPastIt()
    {
        _scene.RunUntil(() => Position.x > 1f, 10f);
        Assert.True(Position.y < -1.5f);
        Assert.False(_fish.trail.activeInHierarchy);

        _scene.Run(_fish.swimTime);
        Assert.Equal(0f, Position.y, 2);
        Assert.True(_fish.trail.activeInHierarchy);
    }

    [Fact]
    public void DrainPondSendsItThroughTheDrainPointsToTheFishermanCutscene()
    {
        Assert.True(Drain());
        Assert.True(Vector3.Distance(_fish.drainPoints.Last().position, Position) < 0.2f);
    }

    [Fact]
    public void IgnoresOtherMessagesAndStopsListeningOnceDestroyed()
    {
        var sounds = _fish.GetComponent<AudioSource>().played;
        _scene.Run(Scene.Frame);
        _scene.messenger.Send("level4", "openGate");
        _scene.Run(1f);
        Assert.Equal(new Vector3(-8f, 0f, 0f), Position);

        UnityEngine.Object.Destroy(_fish.gameObject);
        _scene.messenger.Send("level4", "drainpond");
        Assert.Empty(sounds);
    }

    [Fact]
    public void FishermanCatchesTheFishInHisHandAndThrowsItBack()
    {
        Drain();
        var sounds = _fish.GetComponent<AudioSource>().played;
        sounds.Clear();

        _scene.CatchFish();
        Assert.Equal(_fish.mouth, _fish.fishingLine.target);
        Assert.False(_fish.fishingLine.gameObject.activeInHierarchy);
        Assert.Equal(_scene.fisherman.stickman.leftHandWorld, _fish.transform.parent);
        Assert.Equal(_fish, _scene.fisherman.carriedObject);
        Vector3 caught = Position;

        _scene.ThrowFish();
        Assert.Null(_fish.transform.parent);
        Assert.Null(_scene.fisherman.carriedObject);
        Assert.True(Vector3.Distance(new Vector3(caught.x + 5f, -0.52f, caught.z - 5f), Position) < 0.2f);
        Assert.Equal(0f, _fish.sprites.transform.localPosition.y);
        Assert.Equal(new[] { "fishPlop", "fishThrow", "fishSwim", "fishSplash" }, sounds.Select(clip => clip.name.TrimEnd('1', '2')));
    }

    [Fact]
    public void WithoutAnimatorsItSaysSoAndStillDrains()
    {
        _fish.actorAnim = null;
        _fish.spritesAnim = null;
        var log = new StringWriter();
        Console.SetOut(log);

        Assert.True(Drain());
        Assert.Contains("actorAnim needs to be applied in the inspector!", log.ToString());
        Assert.Contains("spritesAnim needs to be applied in the inspector!", log.ToString());
    }
}
