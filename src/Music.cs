/*
 * Adds its own AudioSource in Awake and starts it looping from Start. Volume and Mute read and
 * write that source, so they work once Awake has run.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public static Music Instance;

    AudioSource src;

    public float Volume { get { return src.volume; } set { src.volume = value; } }
    public bool Mute { get { return src.mute; } set { src.mute = value; } }

    void Awake()
    {
        Instance = this;
        src = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        src.clip = new AudioClip("music", 10);
        src.loop = true;
        src.Play();
    }
}
