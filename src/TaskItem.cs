/*
 * A task's type with its needed and done counts, serializable for the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class TaskItem
{
    public TaskMan.TaskType type;
    public int needed;
    public int done;
}
