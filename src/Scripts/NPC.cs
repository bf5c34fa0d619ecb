/*
 * Holds an NPC's parts; Unequip forgets the carried object, detaching it from the hand only when
 * drop is set, and SetStickman ignores animate.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    public Hand activeHand;
    public Stickman stickman;
    public SpeechTrigger speechTrigger;
    public CarriedObject carriedObject;

    public void Unequip(bool drop)
    {
        if (drop)
        {
            carriedObject.transform.parent = null;
        }
        carriedObject = null;
    }

    public void SetStickman(StickmanVariant variant, bool animate)
    {
        stickman.variant = variant;
    }
}
