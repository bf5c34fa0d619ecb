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
    public readonly Player player;
    public readonly SnakeBoss boss;
    public readonly SnakeBossBody body;
    public readonly Collider head;
    public readonly PageFragments pages;
    public readonly SnakeBossBattery battery;
    public readonly SnakeBossCharge charge;
    public readonly SnakeBossRocks rocks;
    public readonly SnakeBossFence fence;
    public readonly EnemyFlameRock flameRock;
    public readonly RockCrumble crumble;

    public Scene()
    {
        Engine.Unload();
        messenger = Add<Messenger>("Messenger");

        // The pond: ice over x 0..6, z -3..3, between the fish and the swim points it can swim to first.
        Transform ice = Point("Ice", new Vector3(3f, 0f, 0f));
        ice.localScale = new Vector3(6f, 1f, 6f);
        Add<Liquids>("Water").icePatches = new[] { ice };

        fisherman = Npc("Fisherman");
        fisherman.transform.position = new Vector3(14f, 0f, -14f);
        fisherman.stickman.leftHandWorld = Point("LeftHand", new Vector3(-1f, 2f, 0f), fisherman.stickman.transform);

        fish = Add<PondFish>("PondFish", new Vector3(-8f, 0f, 0f));
        fish.gameObject.AddComponent<AudioSource>();
        fish.actorAnim = fish.gameObject.AddComponent<Animator>();
        fish.actorAnim.enabled = false;
        fish.spritesAnim = Add<Animator>("Sprites", default, fish.transform);
        fish.sprites = fish.spritesAnim.gameObject;
        fish.trail = Point("Trail", default, fish.transform).gameObject;
        fish.mouth = Point("Mouth", default, fish.transform);
        fish.swimPoints = new[] { Point("Swim1", new Vector3(-8f, 0f, 0f)), Point("Swim2", new Vector3(8f, 0f, 0f)), Point("Swim3", new Vector3(10f, 0f, 2f)) };
        fish.drainPoints = new[] { Point("Drain1", new Vector3(12f, 0f, -6f)), Point("Drain2", new Vector3(14f, 0f, -10f)), Point("Drain3", new Vector3(12f, 0f, -12f)) };
        fish.fisherman = fisherman;
        fish.fishingLine = Add<AnchoredLineRenderer>("FishingLine", default, fisherman.transform);
        fish.fishermanCutsceneTrigger = Add<CutsceneTrigger>("FishermanCutscene", default, fisherman.transform);
        fish.fishermanCutsceneTrigger.gameObject.SetActive(false);
        fish.fishPlop = Clip("fishPlop");
        fish.fishSplash = Clip("fishSplash");
        fish.fishThrow = Clip("fishThrow");
        fish.fishSwim = new[] { Clip("fishSwim1"), Clip("fishSwim2") };

        // The giant snake's chase, along x at z 100: the boss's origin runs 45 behind its head.
        Add<Letterbox>("Letterbox");
        Add<MusicController>("Music").queue.Add(MusicQueue.Boss);
        player = Add<Player>("Player", new Vector3(50f, 0f, 100f));
        player.gameObject.tag = "Player";
        player.gameObject.AddComponent<Collider>();

        boss = Add<SnakeBoss>("SnakeBoss", new Vector3(0f, 0f, 100f));
        boss.gameObject.AddComponent<AudioSource>();
        boss.animator = boss.gameObject.AddComponent<Animator>();
        boss.target = Point("SnakeTarget", new Vector3(300f, 0f, 100f));
        head = Add<Collider>("SnakeHead", new Vector3(45f, 0f, 0f), boss.transform);
        head.gameObject.tag = "SnakeBoss";
        body = Add<SnakeBossBody>("SnakeBody", new Vector3(40f, 0f, -6f), boss.transform);
        body.gameObject.AddComponent<AudioSource>();
        body.gameObject.AddComponent<Rigidbody>();
        body.snakeBoss = boss;
        body.impactRock = new[] { Clip("impactRock1"), Clip("impactRock2") };
        body.impactFence = new[] { Clip("impactFence1"), Clip("impactFence2") };
        boss.snakeBody = body.gameObject;
        pages = Add<PageFragments>("PageFragments", new Vector3(45f, 0f, 0f), boss.transform);
        boss.snakeParts = new[] { Add<MovingTileLineRenderer>("SnakeSegments", default, boss.transform) };
        boss.snakeSection = Add<SnakeSection>("SnakeSection");
        boss.farmer = Npc("Farmer");
        boss.scientist = Npc("Scientist");
        boss.killZone = Add<SnakeBossKillZone>("KillZone", new Vector3(55f, 0f, 100f));
        battery = Add<Collider>("Barrel", new Vector3(80f, 0f, 100f)).gameObject.AddComponent<SnakeBossBattery>();
        battery.battery = battery.gameObject;
        boss.barrel = battery.gameObject.AddComponent<PlayerTrigger>();
        charge = Add<Collider>("ChargeTrigger", new Vector3(60f, 0f, 100f)).gameObject.AddComponent<SnakeBossCharge>();
        charge.snakeBoss = boss;
        boss.triggers = new[] { charge.gameObject };
        boss.evilBushlings = new[] { Point("EvilBushling1").gameObject, Point("EvilBushling2").gameObject };
        boss.segmentsLoop1 = Clip("segmentsLoop1");
        boss.impactPlayer = Clip("impactPlayer");

        // What the snake's body breaks through.
        rocks = Add<Collider>("SnakeRock").gameObject.AddComponent<SnakeBossRocks>();
        rocks.gameObject.tag = "SnakeRock";
        rocks.rocks = new[] { Point("Rock1", default, rocks.transform).gameObject, Point("Rock2", default, rocks.transform).gameObject };
        rocks.particleSmoke = Add<ParticleSystem>("RockSmoke").gameObject;
        rocks.particleRocks1 = Add<ParticleSystem>("RockParticles1").gameObject;
        rocks.particleRocks2 = Add<ParticleSystem>("RockParticles2").gameObject;
        fence = Add<Collider>("SnakeFence").gameObject.AddComponent<SnakeBossFence>();
        fence.gameObject.tag = "SnakeFence";
        fence.fences = new[] { Add<Rigidbody>("Fence1", default, fence.transform).gameObject, Add<Rigidbody>("Fence2", default, fence.transform).gameObject };
        fence.particleSmoke = Add<ParticleSystem>("FenceSmoke").gameObject;
        flameRock = Add<EnemyFlameRock>("FlameRock");
        flameRock.gameObject.tag = "Flamerock";

        // A rock the player chops down in front of a snake hole.
        crumble = Add<RockCrumble>("CrumblingRock");
        crumble.particles = Point("CrumbleParticles").gameObject;
        crumble.particles.SetActive(false);
        crumble.snakehole = Add<SnakeHole>("SnakeHole");
    }

    // Unity's physics: the other's collider enters or leaves a trigger ("OnTriggerEnter", "OnTriggerExit").
    public static void Trigger(string message, Component trigger, Component other)
    {
        trigger.gameObject.SendMessage(message, other.GetComponent<Collider>());
    }

    // Unity's physics: the snake's body runs into another object.
    public void Hit(Component other)
    {
        body.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject });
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

    // A new object at the given position from its parent, with the component T.
    static T Add<T>(string name, Vector3 localPosition = default, Transform parent = null) where T : Component, new()
    {
        return Point(name, localPosition, parent).gameObject.AddComponent<T>();
    }

    static Transform Point(string name, Vector3 localPosition = default, Transform parent = null)
    {
        Transform transform = new GameObject(name).transform;
        transform.parent = parent;
        transform.localPosition = localPosition;
        return transform;
    }

    static NPC Npc(string name)
    {
        NPC npc = Add<NPC>(name);
        npc.stickman = Add<Stickman>(name + "Stickman", default, npc.transform);
        npc.speechTrigger = Add<SpeechTrigger>(name + "Speech", default, npc.transform);
        npc.speechTrigger.ignore = true;
        return npc;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
