/*
 * Plays one fixed sequence through the level's scripts and prints the state after each step: the
 * pond fish, then the snake boss fight, then the crumbling rock. All steps share the one Scene
 * built first and start from what earlier steps left, so reordering them changes later output.
 * RunUntil's result is ignored, so a timeout shows only in the printed values.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: builds the level's scene, plays each job through it and prints what it did.
public static class Program
{
    public static void Main()
    {
        var scene = new Scene();
        PondFish fish = scene.fish;
        Transform fishAt = fish.transform;
        var sounds = fish.GetComponent<AudioSource>().played;

        // Stops at the first clip played or after 10 s, which is at most 500 frames of 0.02 s.
        scene.RunUntil(() => sounds.Count > 0, 10f);
        Console.WriteLine($"1. swim: after {fish.idleTime} s idle the fish swims off ({sounds[0].name}), sprites x {fish.sprites.transform.localScale.x}");
        // The ice spans x 0 to 6 (centre 3, scale 6), so an x above 1 is inside it.
        scene.RunUntil(() => fishAt.position.x > 1f, 2f);
        Console.WriteLine($"   over the ice at {fishAt.position}, trail {fish.trail.activeInHierarchy}");
        scene.Run(2f);
        Console.WriteLine($"   past it at {fishAt.position}, trail {fish.trail.activeInHierarchy}");

        // Reaches only callbacks subscribed to channel level4; with none, Send does nothing.
        scene.messenger.Send("level4", "drainpond");
        scene.RunUntil(() => fish.fishermanCutsceneTrigger.gameObject.activeInHierarchy, 10f);
        Console.WriteLine($"2. drain: the fish ends at {fishAt.position}, cutscene trigger active {fish.fishermanCutsceneTrigger.gameObject.activeInHierarchy}");

        scene.CatchFish();
        // The hand sits at (-1, 2, 0) from a stickman on the fisherman at (14, 0, -14), so in the
        // world it is at (13, 2, -14).
        Console.WriteLine($"3. catch: line on the mouth {fish.fishingLine.target == fish.mouth}, line shown {fish.fishingLine.gameObject.activeInHierarchy}, fish at {fishAt.position} in the fisherman's hand {fishAt.parent == scene.fisherman.stickman.leftHandWorld}");
        scene.ThrowFish();
        Console.WriteLine($"   throw: fish at {fishAt.position}, held {fishAt.parent != null}, sprites at {fish.sprites.transform.localPosition}; {string.Join(", ", sounds.Skip(4).Select(clip => clip.name))}");

        SnakeBoss boss = scene.boss;
        Player player = scene.player;
        // The body's local (40, 0, -6) under the boss at (0, 0, 100) puts it at z 94, where the
        // sway printed below starts.
        Transform bossAt = boss.transform, body = boss.snakeBody.transform;
        boss.StartWakeUp();
        scene.Run(1f);
        Console.WriteLine($"4. wake-up: {string.Join(", ", boss.animator.triggers)}, villagers {boss.farmer.stickman.variant}, screen black {Letterbox.instance.blackness} a second later, triggers on {scene.charge.GetComponent<Collider>().enabled}, bushlings {boss.evilBushlings.Count(bushling => bushling)}");

        boss.StartMoving();
        scene.Run(0.5f);
        float swayZ = body.position.z;
        scene.Run(1f);
        Console.WriteLine($"5. chase: 1.5 s later the boss is at {bossAt.position}, its body swayed from z 94 to {swayZ:0.00} and back to {body.position.z:0.00}, segments moving {boss.snakeParts[0].move}");

        Scene.Trigger("OnTriggerEnter", scene.charge, player);
        scene.RunUntil(() => boss.isCharge, 3f);
        Console.WriteLine($"6. hiss charge: {boss.animator.triggers.Last()} from {bossAt.position} at {boss.speedCharge:0.00} toward {boss.chargePoint}");
        scene.Hit(player);
        scene.RunUntil(() => !boss.isHissCharge, 3f);
        Console.WriteLine($"   ends at {bossAt.position}, moving on {boss.isMove}");

        scene.Hit(scene.rocks);
        scene.Hit(scene.fence);
        scene.Hit(scene.flameRock);
        // One frame: time goes 0, then 0.02, which is no longer below Frame.
        scene.Run(Scene.Frame);
        // Destroyed objects test false, which is what these counts and the bool cast read.
        Console.WriteLine($"7. body hits: rocks left {scene.rocks.rocks.Count(rock => rock)}, fence pieces left {scene.fence.fences.Count(piece => piece)}, flame rock alive {(bool)scene.flameRock}; player hit in the charge: health {player.health}");
        scene.Hit(player);
        scene.Run(0.3f);
        Console.WriteLine($"   hit out of it: {boss.animator.triggers.Last()}, can move {player.canMove}, health {player.health}");

        float health = player.health;
        Scene.Trigger("OnTriggerEnter", boss.killZone, player);
        boss.CheckKillZone();
        Scene.Trigger("OnTriggerExit", boss.killZone, player);
        boss.CheckKillZone();
        Console.WriteLine($"9. kill zone: checked with the player in it, then out: he takes {health - player.health} in all");

        boss.isFinalCharge = true;
        scene.Run(6f);
        // The barrel's PlayerTrigger, which the boss keeps as barrel, marks the player present,
        // since he is tagged Player.
        Scene.Trigger("OnTriggerEnter", scene.battery, player);
        scene.RunUntil(() => boss.isDead, 5f);
        // The stub Animator keeps every SetTrigger name in order, so Last is the latest and Count
        // tallies repeats.
        Console.WriteLine($"10. final charge: {boss.animator.triggers.Count(trigger => trigger == "Rearup")} rear-ups, then the player hides in the barrel: {boss.animator.triggers.Last()}");
        Scene.Trigger("OnTriggerEnter", scene.battery, scene.head);
        Console.WriteLine($"8. battery: the snake's head turns its collider off {!scene.battery.collider.enabled}");
        scene.RunUntil(() => MusicController.instance.queue.Contains(MusicQueue.Town), 10f);
        Console.WriteLine($"10. battery gone {!scene.battery}, villagers {boss.farmer.stickman.variant}, pages at {scene.pages.transform.position}, body kinematic {body.GetComponent<Rigidbody>().isKinematic}, section shown {boss.snakeSection.gameObject.activeInHierarchy}, music {string.Join(", ", MusicController.instance.queue)}");

        scene.crumble.OnDeath();
        // Destroy only flags the object, so its fields still read after it is gone.
        Console.WriteLine($"11. crumbling rock: gone {!scene.crumble}, particles shown {scene.crumble.particles.activeInHierarchy}, snake hole enabled {scene.crumble.snakehole.enabled}");
    }
}
