using UnityEngine;

/// <summary>
/// Which level the loaded scene is (1-based) and its season.
/// </summary>
public class LevelInfo : MonoBehaviour
{
    public enum seasonType { summer, underGround, desert, floatingIslands, winter, mistyIslands, techno, startLoc }

    public static LevelInfo Instance;

    public int level;
    public seasonType season;

    void Awake()
    {
        Instance = this;
    }
}
