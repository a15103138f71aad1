using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound effects. One-shots play on pooled sources of this object. A looping sound gets a source on
/// a new object of the current scene, so it stops when that scene is unloaded. An id is an index
/// into the source list; a slot whose source was destroyed with its scene is reused.
/// </summary>
public class Effect : MonoBehaviour
{
    public enum sn { buttonActivate, buttonClick, objectSelect, trainMove, noTime, endLevel, cutScene1, lvl1, forest, cave, desertWind, beach, winter1, winter2, swarm, eForest }

    public static Effect Instance;

    AudioClip[] clips;
    List<AudioSource> sources = new List<AudioSource>();
    List<float> factors = new List<float>();
    float volume = 1;
    bool mute;

    public float Volume { get { return volume; } set { volume = value; ApplyAll(); } }
    public bool Mute { get { return mute; } set { mute = value; ApplyAll(); } }

    void Awake()
    {
        Instance = this;
        string[] names = System.Enum.GetNames(typeof(sn));
        clips = new AudioClip[names.Length];
        // From lvl1 on the sounds are ambience loops.
        for (int i = 0; i < names.Length; i++)
            clips[i] = new AudioClip(names[i], i < (int)sn.lvl1 ? 1 : 10);
    }

    public int Play(sn s)
    {
        int id = sources.FindIndex(a => a != null && a.gameObject == gameObject && !a.isPlaying);
        return PlayOn(id < 0 ? AddSource(gameObject) : id, s, false);
    }

    public int Play(sn s, bool loop)
    {
        if (!loop)
            return Play(s);
        return PlayOn(AddSource(new GameObject(s.ToString())), s, true);
    }

    public void SetSourceVolume(int id, float v)
    {
        factors[id] = v;
        Apply(id);
    }

    int AddSource(GameObject go)
    {
        int id = sources.FindIndex(a => a == null);
        if (id < 0)
        {
            id = sources.Count;
            sources.Add(null);
            factors.Add(1);
        }
        sources[id] = go.AddComponent<AudioSource>();
        return id;
    }

    int PlayOn(int id, sn s, bool loop)
    {
        AudioSource a = sources[id];
        a.clip = clips[(int)s];
        a.loop = loop;
        factors[id] = 1;
        Apply(id);
        a.Play();
        return id;
    }

    void Apply(int id)
    {
        sources[id].volume = volume * factors[id];
        sources[id].mute = mute;
    }

    void ApplyAll()
    {
        for (int i = 0; i < sources.Count; i++)
            if (sources[i] != null)
                Apply(i);
    }
}
