/*
 * Eases alpha toward target at alphaSpeed per second and can call one callback when it gets there.
 * Show and Hide only set the target, so nothing changes until UpdateAlpha runs.
 */
using UnityEngine;

/// <summary>
/// A full-screen dark sprite fading between 0 and maxAlpha. The owner calls UpdateAlpha every frame.
/// </summary>
public class ShadeBase : MonoBehaviour
{
    public float maxAlpha = 0.6f;

    tk2dSprite sprite;
    float alpha;
    float target;
    float alphaSpeed = 2;
    System.Action done;

    public float AlphaSpeed { set { alphaSpeed = value; } }

    public void Init()
    {
        sprite = GetComponent<tk2dSprite>();
    }

    public void SetAlpha(float a)
    {
        alpha = target = a;
        done = null;
        Apply();
    }

    public void Show(System.Action done)
    {
        target = maxAlpha;
        this.done = done;
    }

    public void Hide(System.Action done)
    {
        target = 0;
        this.done = done;
    }

    public void UpdateAlpha(float dt)
    {
        // At speed 2 and dt 0.05, alpha moves 0.1 a frame, so going from 0 to 0.6 takes six
        // frames.
        alpha = Mathf.MoveTowards(alpha, target, alphaSpeed * dt);
        Apply();
        if (alpha == target && done != null)
        {
            System.Action d = done;
            // Cleared before the call, so a callback that starts a new fade keeps its own done.
            done = null;
            d();
        }
    }

    void Apply()
    {
        Color c = sprite.color;
        sprite.color = new Color(c.r, c.g, c.b, alpha);
        renderer.enabled = alpha > 0;
    }
}
