using UnityEngine;

// The part of the level where the giant snake is fought.
public class SnakeSection : MonoBehaviour
{
    public void Fade()
    {
        gameObject.SetActive(false);
    }
}
