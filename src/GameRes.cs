using UnityEngine;

/// <summary>
/// The level's resource counts, indexed by resource type.
/// </summary>
public class GameRes : MonoBehaviour
{
    public static GameRes Instance;

    public int[] res;

    public bool HaveRes(dRes r)
    {
        return res[r.type] >= r.count;
    }

    void Awake()
    {
        Instance = this;
    }
}
