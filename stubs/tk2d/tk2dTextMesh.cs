// Stand-in for 2D Toolkit's tk2dTextMesh, not the real plug-in: listed as its text.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    public void Commit() { }

    internal override void OnAdd()
    {
        if (GetComponent<MeshRenderer>() == null)
            gameObject.AddComponent<MeshRenderer>();
    }

    internal override string Describe()
    {
        return string.IsNullOrEmpty(text) ? null : name + " \"" + text + "\"" + Engine.Alpha(color);
    }
}
