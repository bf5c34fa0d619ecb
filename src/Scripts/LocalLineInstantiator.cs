using UnityEngine;

// Lays out the snake's segments.
public class LocalLineInstantiator : MonoBehaviour
{
}
