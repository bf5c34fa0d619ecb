using UnityEngine;

// Knows whether the player is inside its trigger collider.
public class PlayerTrigger : MonoBehaviour
{
    public bool playerIsPresent;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            playerIsPresent = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            playerIsPresent = false;
        }
    }
}
