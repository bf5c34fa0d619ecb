using UnityEngine;

// The page fragments the snake boss holds; they fly out when it dies.
public class PageFragments : MonoBehaviour
{
}
