using UnityEngine;

// A line drawn from its own anchor to the target.
public class AnchoredLineRenderer : MonoBehaviour
{
    public Transform target;
}
