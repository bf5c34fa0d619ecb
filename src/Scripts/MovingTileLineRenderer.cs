using UnityEngine;

// A line of tiles that scroll while move is set: the snake's moving segments.
public class MovingTileLineRenderer : MonoBehaviour
{
    public bool move;
}
