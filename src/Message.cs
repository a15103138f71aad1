using UnityEngine;

/// <summary>
/// A window with a text and an OK button, in the Level1 scene. OK closes it and gives the mouse back.
/// </summary>
public class Message : MonoBehaviour
{
    public enum MessTypes { t_cutScene1 }

    static readonly int[] textId = { 65 };

    public static Message Instance;

    public MeshRenderer bg;
    public tk2dTextMesh text;
    public dGuiSimpleButton okBtn;

    bool shown;

    bool Visible
    {
        set
        {
            shown = value;
            bg.enabled = value;
            text.renderer.enabled = value;
            okBtn.Visible = value;
        }
    }

    public static void Add(MessTypes type)
    {
        Instance.text.text = Lang.GetText(textId[(int)type]);
        Instance.text.Commit();
        Instance.Visible = true;
        Instance.okBtn.Enter();
    }

    void Awake()
    {
        Instance = this;
        okBtn.OnMouseUp = OnOk;
        Visible = false;
    }

    void Update()
    {
        if (shown)
            okBtn.MyUpdate();
    }

    void OnOk()
    {
        Visible = false;
        dMain.Instance.IgnoreMouse = false;
    }
}
