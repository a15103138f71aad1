using UnityEngine;

/// <summary>
/// Counts progress toward the level's tasks; when all are complete the level is complete.
/// </summary>
public class TaskMan : MonoBehaviour
{
    public enum TaskType { clearWay }

    public static TaskMan Instance;

    public task[] tasks;

    /// <summary>
    /// Adds n to the first unfinished task of this type.
    /// </summary>
    public void AddInfoTask(TaskType type, int n)
    {
        foreach (task t in tasks)
        {
            if (t.complete || t.taskItm.type != type)
                continue;

            t.taskItm.done += n;
            ShowText(t);
            if (t.taskItm.done >= t.taskItm.needed)
            {
                t.complete = true;
                t.checkSpr.renderer.enabled = true;
                if (t.ps != null)
                    t.ps.Play();
                // Only a task's completion can finish the level, so this runs once.
                foreach (task o in tasks)
                {
                    if (!o.complete)
                        return;
                }
                dMain.Instance.LevelComplete();
            }
            return;
        }
    }

    void ShowText(task t)
    {
        t.txtMesh.text = t.text + " " + t.taskItm.done + "/" + t.taskItm.needed;
        t.txtMesh.Commit();
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (task t in tasks)
        {
            ShowText(t);
            t.checkSpr.renderer.enabled = false;
        }
    }
}
