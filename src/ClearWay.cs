/*
 * Registers a WayIsClear callback on the sibling DPlace that reports one clearWay info task to
 * TaskMan.
 */
using UnityEngine;

public class ClearWay : MonoBehaviour
{
    DPlace place;

    void Start()
    {
        place = GetComponent<DPlace>();
        place.WayIsClear = WayIsClear;
    }

    void WayIsClear()
    {
        TaskMan.Instance.AddInfoTask(TaskMan.TaskType.clearWay, 1);
    }
}
