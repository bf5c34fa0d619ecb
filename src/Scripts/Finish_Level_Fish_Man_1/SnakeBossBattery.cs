/*
 * Destroys a battery object 0.25 s after a collider tagged SnakeBoss enters this trigger; the
 * trigger is disabled at once, so it fires only once.
 */
using UnityEngine;

public class SnakeBossBattery : MonoBehaviour {

    public GameObject battery;
    public new Collider collider;

    float _timerDestroy, _timeDuringDestroy = 0.25f;
    bool _batteryDestroyed;

	private void Awake() 
    {
        // The inspector value is replaced by this object's own collider.
        collider = GetComponent<Collider>();
	}

    private void Update() 
    {
        if (_batteryDestroyed) 
        {
            _timerDestroy += Time.deltaTime;

            if (_timerDestroy >= _timeDuringDestroy) 
            {
                _timerDestroy = 0f;
                _batteryDestroyed = false;

                Destroy(battery);
            }
        }
    }

	private void OnTriggerEnter(Collider col) 
    {
        if (col.transform.tag == "SnakeBoss") 
        {
            _batteryDestroyed = true;

            collider.enabled = false;
        }
	}
}
