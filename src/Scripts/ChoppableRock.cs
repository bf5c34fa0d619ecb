using UnityEngine;

// A rock the player chops; OnDeath is called when the last chop lands.
public class ChoppableRock : MonoBehaviour
{
    public virtual void OnDeath()
    {
        Destroy(gameObject);
    }
}
