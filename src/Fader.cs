using UnityEngine;

/// <summary>
/// Screen fade of the gameplay scene. cover runs from 0 (clear) to 1 (covered) and moves toward
/// its target at the pace FadeIn or FadeOut set, in scaled time.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;
    public float cover;
    float target, speed;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Covers the screen over t seconds.
    /// </summary>
    public void FadeIn(float t)
    {
        target = 1;
        speed = 1 / t;
    }

    /// <summary>
    /// Clears the screen over t seconds.
    /// </summary>
    public void FadeOut(float t)
    {
        target = 0;
        speed = 1 / t;
    }

    void Update()
    {
        cover = Mathf.MoveTowards(cover, target, speed * Time.deltaTime);
    }
}
