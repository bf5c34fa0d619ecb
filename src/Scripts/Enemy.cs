using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Animator animator;

    protected AudioSource _audioSource;

    protected virtual void Start()
    {
    }

    // A dead enemy is destroyed, so this runs only while it is alive.
    void Update()
    {
        UpdateAlive();
    }

    protected virtual void UpdateAlive()
    {
    }

    public void Die()
    {
        Destroy(gameObject);
    }
}
