/*
 * Turns the characters typed this frame into edits of one string: backspace removes the last
 * character, line breaks are dropped, and other characters are appended until maxLength is
 * reached. The mesh is rewritten only when the string has changed.
 */
using UnityEngine;

/// <summary>
/// One-line text field fed from Input.inputString; the owner calls MyUpdate every frame.
/// </summary>
public class InputText : MonoBehaviour
{
    public tk2dTextMesh textMesh;
    public int maxLength = 16;

    string text = "";

    public bool Visible { set { textMesh.renderer.enabled = value; } }

    public string Text
    {
        get { return text; }
        set
        {
            text = value;
            textMesh.text = text;
            textMesh.Commit();
        }
    }

    public void MyUpdate()
    {
        string s = text;
        foreach (char c in Input.inputString)
        {
            if (c == '\b')
            {
                if (s.Length > 0)
                    s = s.Substring(0, s.Length - 1);
            }
            else if (c != '\n' && c != '\r' && s.Length < maxLength)
            {
                s += c;
            }
        }
        // An idle frame leaves s equal to text, so no Commit happens.
        if (s != text)
            Text = s;
    }
}
