using UnityEngine;

/// <summary>
/// The shared shade behind menus (G.Shade). It fades on its own, also while the game is paused.
/// </summary>
public class Shade : ShadeBase
{
    void Awake()
    {
        G.Shade = this;
        Init();
        SetAlpha(0);
    }

    public void Show()
    {
        Show(null);
    }

    public void Hide()
    {
        Hide(null);
    }

    void Update()
    {
        UpdateAlpha(dMain.npDt);
    }
}
