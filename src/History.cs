using UnityEngine;

/// <summary>
/// The story pictures shown by the map before a season's first level and after the last level.
/// A click ends the story.
/// </summary>
public class History : MonoBehaviour
{
    public enum sn { s1, s2, s3, s4, s5, s6, s7, end }

    /// <summary>
    /// One picture per story, in sn order.
    /// </summary>
    public tk2dSprite[] pictures;
    public System.Action OnComplete;

    int curHistory;

    public int CurHistory { get { return curHistory; } }

    public void Initialize()
    {
        for (int i = 0; i < pictures.Length; i++)
            pictures[i].renderer.enabled = false;
    }

    public void Run(int n)
    {
        curHistory = n;
        pictures[n].renderer.enabled = true;
    }

    public void MyUpdate()
    {
        if (dMain.isMouseClickDown)
        {
            pictures[curHistory].renderer.enabled = false;
            OnComplete();
        }
    }
}
