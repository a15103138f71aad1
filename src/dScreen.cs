using UnityEngine;

public class dScreen : MonoBehaviour
{
    public static dScreen Instance;

    /// <summary>
    /// onlyFullscreen: windowed mode is not offered (Options disables its check box).
    /// inChangeMode: set by Options after a switch of the mode.
    /// </summary>
    public bool onlyFullscreen;
    public bool inChangeMode;

    public bool FullScreen { get { return Screen.fullScreen; } set { Screen.fullScreen = value; } }

    void Awake()
    {
        Instance = this;
    }
}
