/*
 * Scripted opening of level 1. At start, mouse input is ignored, a shade fades in, and the
 * cutScene1 sound plus a looping lvl1 sound at waterVolume begin. Three countdowns in Update then
 * break the listed houses, post the cutscene message and hide the shade.
 */
using UnityEngine;

public class CutSceneLvl1 : MonoBehaviour
{
    public ShadeBase shade;

    public FreePlace[] placesToBreak;

    public float shadeAlphaSpeed;
    public float breakTimer = 10;
    public float showGuiTimer = 17;
    public float shadeHideTimer = 17;
    public float waterVolume = 0.5f;

    void Start()
    {
        dMain.Instance.IgnoreMouse = true;

        shade.Init();
        shade.SetAlpha(0);
        shade.AlphaSpeed = shadeAlphaSpeed;
        shade.Show(null);

        Effect.Instance.Play(Effect.sn.cutScene1);
        int id = Effect.Instance.Play(Effect.sn.lvl1, true);
        Effect.Instance.SetSourceVolume(id, waterVolume);
    }

    void Update()
    {
        // Each countdown fires once, because after crossing zero it fails the guard. With the
        // default values the houses break at 10 s, and the message and the shade hide both come at
        // 17 s.
        if (breakTimer > 0)
        {
            breakTimer -= dMain.dt;
            if (breakTimer <= 0)
            {
                BreakHouse();
            }
        }
        
        if(showGuiTimer > 0)
        {
            showGuiTimer -= dMain.dt;
            if(showGuiTimer <= 0)
            {
                Message.Add(Message.MessTypes.t_cutScene1);
            }
        }

        if(shadeHideTimer > 0)
        {
            shadeHideTimer -= dMain.dt;
            if(shadeHideTimer <= 0)
            {
                shade.Hide(null);
            }
        }

        // Advanced every frame so that the fades started by Show and Hide progress.
        shade.UpdateAlpha(dMain.dt);
    }

    void BreakHouse()
    {
        for (int i = 0; i < placesToBreak.Length; i++)
        {
            placesToBreak[i].TryToBreakHouse(false);
        }
    }
}
