using System;
using UnityEngine;

// The level's objects, built as its Unity scene builds them: components, the fields the inspector sets, tags.
// Plays the host's part too: it runs frames and calls what Unity's physics and animation events would.
public class Scene
{
    public const float Frame = 0.02f;

    public readonly Messenger messenger;
    public readonly PondFish fish;
    public readonly NPC fisherman;

    public Scene()
    {
        Engine.Unload();
        messenger = Add<Messenger>("Messenger", Vector3.zero);

        // The pond: ice over x 0..6, z -3..3, between the fish and the swim points it can swim to first.
        Transform ice = Point("Ice", new Vector3(3f, 0f, 0f));
        ice.localScale = new Vector3(6f, 1f, 6f);
        Add<Liquids>("Water", Vector3.zero).icePatches = new[] { ice };

        fisherman = Add<NPC>("Fisherman", new Vector3(14f, 0f, -14f));
        fisherman.stickman = Add<Stickman>("Stickman", new Vector3(14f, 0f, -14f), fisherman.transform);
        fisherman.stickman.leftHandWorld = Point("LeftHand", new Vector3(13f, 2f, -14f), fisherman.stickman.transform);

        fish = Add<PondFish>("PondFish", new Vector3(-8f, 0f, 0f));
        fish.gameObject.AddComponent<AudioSource>();
        fish.actorAnim = fish.gameObject.AddComponent<Animator>();
        fish.actorAnim.enabled = false;
        fish.spritesAnim = Add<Animator>("Sprites", new Vector3(-8f, 0f, 0f), fish.transform);
        fish.sprites = fish.spritesAnim.gameObject;
        fish.trail = Point("Trail", new Vector3(-8f, 0f, 0f), fish.transform).gameObject;
        fish.mouth = Point("Mouth", new Vector3(-7.5f, 0f, 0f), fish.transform);
        fish.swimPoints = new[] { Point("Swim1", new Vector3(-8f, 0f, 0f)), Point("Swim2", new Vector3(8f, 0f, 0f)), Point("Swim3", new Vector3(10f, 0f, 2f)) };
        fish.drainPoints = new[] { Point("Drain1", new Vector3(12f, 0f, -6f)), Point("Drain2", new Vector3(14f, 0f, -10f)), Point("Drain3", new Vector3(12f, 0f, -12f)) };
        fish.fisherman = fisherman;
        fish.fishingLine = Add<AnchoredLineRenderer>("FishingLine", new Vector3(13f, 2f, -14f), fisherman.transform);
        fish.fishermanCutsceneTrigger = Add<CutsceneTrigger>("FishermanCutscene", new Vector3(14f, 0f, -14f));
        fish.fishermanCutsceneTrigger.gameObject.SetActive(false);
        fish.fishPlop = Clip("fishPlop");
        fish.fishSplash = Clip("fishSplash");
        fish.fishThrow = Clip("fishThrow");
        fish.fishSwim = new[] { Clip("fishSwim1"), Clip("fishSwim2") };
    }

    // The first part of the fisherman's cutscene: the animation events that reel the fish in and land it in his hand.
    public void CatchFish()
    {
        fish.EnableAnimator();
        fish.AttachToLine();
        fish.StartJump();
        Run(1f);
    }

    // The rest of the cutscene: he shows the fish, then throws it back.
    public void ThrowFish()
    {
        fish.MoveSpritesForward();
        fish.MoveSpritesBackward();
        fish.StartThrow();
        Run(1.5f);
        fish.PlaySoundSwim();
        fish.PlaySoundSplash();
    }

    public void Run(float seconds)
    {
        RunUntil(() => false, seconds);
    }

    // Runs frames until done holds, for at most the given time; tells whether it came to hold.
    public bool RunUntil(Func<bool> done, float seconds)
    {
        for (float time = 0f; time < seconds && !done(); time += Frame)
        {
            Engine.RunFrame(Frame);
        }
        return done();
    }

    static T Add<T>(string name, Vector3 position, Transform parent = null) where T : Component, new()
    {
        return Point(name, position, parent).gameObject.AddComponent<T>();
    }

    static Transform Point(string name, Vector3 position, Transform parent = null)
    {
        Transform transform = new GameObject(name).transform;
        transform.parent = parent;
        transform.position = position;
        return transform;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
