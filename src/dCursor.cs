using UnityEngine;

/// <summary>
/// The game's own cursor sprite. Buttons call SetCursorState during the frame; Update shows that
/// state and resets it, so it must run after them.
/// </summary>
public class dCursor : MonoBehaviour
{
    /// <summary>
    /// Sprite id per state: 0 normal, 1 over a button.
    /// </summary>
    public int[] siState = { 0, 1 };

    static int state;
    tk2dSprite sprite;

    public bool CustomCursor
    {
        set
        {
            renderer.enabled = value;
            Screen.showCursor = !value;
        }
    }

    public static void SetCursorState(int n)
    {
        state = n;
    }

    void Awake()
    {
        G.Curs = this;
        sprite = GetComponent<tk2dSprite>();
        CustomCursor = false;
    }

    void Update()
    {
        transform.position = dMain.niMousePos;
        sprite.spriteId = siState[state];
        state = 0;
    }
}
