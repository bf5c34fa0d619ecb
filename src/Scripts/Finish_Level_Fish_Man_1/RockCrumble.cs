/*
 * When the choppable rock dies, runs the base death, then shows its particles and disables the
 * linked SnakeHole component.
 */
using UnityEngine;

public class RockCrumble : ChoppableRock {

    // Public fields
    public GameObject particles;
    public SnakeHole snakehole;

    public override void OnDeath()
    {
        base.OnDeath();
        particles.SetActive(true);
        snakehole.enabled = false;
    }
}
