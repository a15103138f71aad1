/*
 * Data holder for one task entry in a list. It keeps references to its TaskItem, check sprite,
 * text mesh, particle system and animation, plus its completion flag, text and index in the list,
 * with no behaviour of its own.
 */
using UnityEngine;

public class task : MonoBehaviour
{
    public TaskItem taskItm;

    public tk2dSprite checkSpr;
    public bool complete;
    public string text;

    public int idInList;

    public tk2dTextMesh txtMesh;
    public ParticleSystem ps;
    public Animation anim;
}
