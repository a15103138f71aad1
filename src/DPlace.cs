using UnityEngine;

/// <summary>
/// A blocked way; the first click on its sprite clears it and raises WayIsClear.
/// </summary>
public class DPlace : MonoBehaviour
{
    public System.Action WayIsClear;
    public tk2dSprite blocker;

    bool cleared;
    tk2dSprite sprite;

    void Awake()
    {
        sprite = GetComponent<tk2dSprite>();
    }

    void Update()
    {
        if (!cleared && dMain.isMouseClickDown && dMain.TestMouseOn(sprite))
        {
            cleared = true;
            blocker.renderer.enabled = false;
            if (WayIsClear != null)
                WayIsClear();
        }
    }
}
