/*
 * Marks its game object to survive scene loads when Start runs.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	void Start ()
    {
        DontDestroyOnLoad(this);
	}
}
