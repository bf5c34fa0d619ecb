using UnityEngine;

// An object an NPC can carry in its hand.
public class CarriedObject : MonoBehaviour
{
    public Hand hand;

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    public void EquipTo(NPC npc)
    {
        npc.carriedObject = this;
        transform.parent = npc.stickman.leftHandWorld;
    }
}
