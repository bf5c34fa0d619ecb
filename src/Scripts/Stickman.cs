using UnityEngine;

// The look of an NPC, and where its hands are.
public class Stickman : MonoBehaviour
{
    public Transform leftHandWorld;
    public StickmanVariant variant;
}
