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
        var sounds = fish.GetComponent<AudioSource>().played;
        Vector3 start = fish.transform.position;

        scene.RunUntil(() => sounds.Count > 0, 10f);
        Console.WriteLine($"1. swim: after {fish.idleTime} s idle the fish swims off from {start} with {sounds.Last().name}, sprites turned to x {fish.sprites.transform.localScale.x}");
        scene.RunUntil(() => fish.transform.position.x > 1f, fish.swimTime);
        Console.WriteLine($"   over the ice it is under at {fish.transform.position}, trail shown: {fish.trail.activeInHierarchy}");
        scene.Run(fish.swimTime);
        Console.WriteLine($"   past the ice it is back up at {fish.transform.position}, trail shown: {fish.trail.activeInHierarchy}");

        scene.messenger.Send("level4", "drainpond");
        bool drained = scene.RunUntil(() => fish.fishermanCutsceneTrigger.gameObject.activeInHierarchy, 10f);
        Console.WriteLine($"2. drain: \"drainpond\" on level4 sends the fish through {fish.drainPoints.Length} drain points to {fish.transform.position}; fisherman's cutscene trigger active: {drained}");

        scene.CatchFish();
        Console.WriteLine($"3. catch: the line holds the fish's mouth: {fish.fishingLine.target == fish.mouth}, line shown: {fish.fishingLine.gameObject.activeInHierarchy}; the fish lands at {fish.transform.position} in the fisherman's hand: {fish.transform.parent == scene.fisherman.stickman.leftHandWorld}");
        scene.ThrowFish();
        Console.WriteLine($"   throw: the fish lands at {fish.transform.position}, still held: {fish.transform.parent != null}, sprites at {fish.sprites.transform.localPosition}; sounds {string.Join(", ", sounds.Skip(4).Select(clip => clip.name))}");
    }
}
