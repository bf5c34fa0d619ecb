using UnityEngine;

// The black bars and screen fade of cutscenes.
public class Letterbox : MonoBehaviour
{
    public static Letterbox instance;

    public float fadeTime = 1f;
    public float blackness;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        blackness = Mathf.Max(0f, blackness - Time.deltaTime / fadeTime);
    }

    public void FadeFromBlack()
    {
        blackness = 1f;
    }
}
