using UnityEngine;

// The level's water. Each ice patch is a transform whose position and scale span a frozen area.
public class Liquids : MonoBehaviour
{
    public static Liquids instance;

    public Transform[] icePatches;

    void Awake()
    {
        instance = this;
    }

    public bool IsIce(Vector3 position, float radius)
    {
        foreach (var ice in icePatches)
        {
            if (Mathf.Abs(position.x - ice.position.x) <= ice.localScale.x / 2f + radius
                && Mathf.Abs(position.z - ice.position.z) <= ice.localScale.z / 2f + radius)
            {
                return true;
            }
        }
        return false;
    }
}
