using UnityEngine;

// A hole the snake comes out of; the crumbling rock disables it.
public class SnakeHole : MonoBehaviour
{
}
