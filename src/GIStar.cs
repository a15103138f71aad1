using UnityEngine;

/// <summary>
/// One star of the level: Fall when its time is lost, Complete when shown as earned.
/// </summary>
public class GIStar : MonoBehaviour
{
    public int siFallen;
    public int siComplete;

    tk2dSprite sprite;

    public void Fall()
    {
        sprite.spriteId = siFallen;
    }

    public void Complete()
    {
        sprite.spriteId = siComplete;
        sprite.renderer.enabled = true;
    }

    void Awake()
    {
        sprite = GetComponent<tk2dSprite>();
    }
}
