/*
 * A one-shot trigger: when the player enters it, it sets the boss's dash speed and target, then
 * starts the hiss charge 0.25 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnakeBossCharge : MonoBehaviour {

    public SnakeBoss snakeBoss;
    bool _triggered;

    private void OnTriggerEnter(Collider col)
    {
        if (!_triggered && col.transform.CompareTag("Player"))
        {
            _triggered = true;

            // When the boss is more than 15 units away, the speed lets the dash cover the gap in
            // 2.5 s, so 30 units gives 12 units per second; closer than that, it uses a flat 15.
            float distanceToCharge = Vector3.Distance(transform.position, snakeBoss.transform.position);
            
            if(distanceToCharge > 15f)
            {
                snakeBoss.speedCharge = distanceToCharge / 2.5f;
            }
            else
            {
                snakeBoss.speedCharge = 15f;
            }
            
            // The dash ends 45 units behind this trigger in x, at the target's height and depth.
            snakeBoss.chargePoint = new Vector3(transform.position.x - 45f, snakeBoss.target.position.y, snakeBoss.target.position.z);

            StartCoroutine(Charge());
        }
    }

    private IEnumerator Charge()
    {
        yield return new WaitForSeconds(0.25f);
        snakeBoss.StartHissCharge();
    }
}
