/*
 * Component whose Show, Hide, Start and Update methods all have empty bodies, so it does nothing
 * at runtime.
 */
using UnityEngine;

public class dWindow : MonoBehaviour
{

    public void Show()
    {
    }

    public void Hide()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
