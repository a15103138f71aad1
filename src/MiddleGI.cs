using UnityEngine;

/// <summary>
/// The level's game interface (G.GI): holds the three stars of the timer bar.
/// </summary>
public class MiddleGI : MonoBehaviour
{
    public delegate void ButtonMouseAction(int id, btnMouseAction_t a, Vector3 pos);

    public enum btnMouseAction_t { enter, leave, clickDown }

    public GIStar[] stars;

    void Awake()
    {
        G.GI = this;
    }
}
