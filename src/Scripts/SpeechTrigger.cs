/*
 * Speech flags; every NPC the scene builds sets ignore.
 */
using UnityEngine;

public class SpeechTrigger : MonoBehaviour
{
    public bool ignore;
    public bool useIdleText;
}
