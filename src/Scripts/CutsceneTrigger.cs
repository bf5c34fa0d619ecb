using UnityEngine;

// Starts the fisherman's cutscene; the pond fish activates it once the pond is drained.
public class CutsceneTrigger : MonoBehaviour
{
}
