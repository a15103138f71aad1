/*
 * Vertical list of text items with a marker sprite moved to the selected row. Awake caches each
 * item's renderer and collider and hides everything. The owner calls MyUpdate each frame, and a
 * mouse press on one of the first size items selects it. maxSize counts all items, and size counts
 * the ones in use.
 */
using UnityEngine;

public class dItemList : MonoBehaviour
{
    public MeshRenderer bg;
    public tk2dSprite selected;
    public tk2dTextMesh[] items;

    public int size;
    public int maxSize;
    
    public int sel;
    public int Active
    {
        // Out-of-range values fall back to row 0, so size 3 with value 5 gives 0. Only the
        // marker's y moves to the row; its x and z stay.
        set
        {
            if (value >= 0 && value < size)
            {
                sel = value;
            }
            else
            {
                sel = 0;
            }
            selected.transform.position = new Vector3(selected.transform.position.x, 
                items[sel].transform.position.y, selected.transform.position.z);
        }
        get
        {
            return sel;
        }
    }

    public bool Visible
    {
        set
        {
            if (bg != null)
                bg.enabled = value;
            selected.renderer.enabled = value;
            // Toggles all maxSize rows, including those beyond size.
            for (int i = 0; i < maxSize; i++)
            {
                renderItems[i].enabled = value;
            }
        }
    }

    MeshRenderer[] renderItems;
    d2DCollider[] colliderItems;

    public void MyUpdate()
    {
        if (dMain.isMouseClickDown)
        {
            for (int i = 0; i < size; i++)
            {
                // Hit-tests against dMain.mousePos; if colliders overlap, the first matching row
                // wins.
                if (colliderItems[i].TestPoint(dMain.mousePos))
                {
                    Active = i;
                    break;
                }
            }
        }
    }

    private void Awake()
    {
        maxSize = items.Length;
        renderItems = new MeshRenderer[maxSize];
        colliderItems = new d2DCollider[maxSize];

        for (int i = 0; i < maxSize; i++)
        {
            renderItems[i] = items[i].GetComponent<MeshRenderer>();
            colliderItems[i] = items[i].GetComponent<d2DCollider>();
        }

        Visible = false;
    }
}
