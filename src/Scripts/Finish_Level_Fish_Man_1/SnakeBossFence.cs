/*
 * Breaks a fence when BreakSnakeFence is called: disables the collider, plays the smoke, makes
 * every fence piece physical and pushes it upward, then Update destroys the pieces.
 */
using UnityEngine;

public class SnakeBossFence : MonoBehaviour {

    public GameObject[] fences;
    public GameObject particleSmoke;
    public new Collider collider;

    /// <summary>
    /// With a delay of 0, the pieces are destroyed on the first Update after the break.
    /// </summary>
    float _timerDestroy, _timeDuringDestroy = 0.0f;
    float _breakForce = 25f;
    bool _fenceDestroyed;

	private void Start() 
    {
        // Replaces the inspector collider with this object's own.
        collider = GetComponent<Collider>();
	}

	private void Update() 
    {
        if (_fenceDestroyed) 
        {
            _timerDestroy += Time.deltaTime;

            if (_timerDestroy >= _timeDuringDestroy) 
            {
                _timerDestroy = 0f;
                _fenceDestroyed = false;

                for(int i = 0; i < fences.Length; i++)
                {
                    Destroy(fences[i]);
                }
            }
        }
	}
    
    public void BreakSnakeFence() 
    {
        _fenceDestroyed = true;
        collider.enabled = false;

        if(particleSmoke)
        {
            particleSmoke.GetComponent<ParticleSystem>().Play();
        }

        collider.enabled = false;

        for (int i = 0; i < fences.Length; i++) 
        {
            // Every fence piece needs a Rigidbody.
            Rigidbody rigidbody = fences[i].GetComponent<Rigidbody>();
            rigidbody.isKinematic = false;
            rigidbody.AddForce(Vector3.up * _breakForce, ForceMode.Acceleration);
        }
	}
}
