using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TwoAnims
{
    public Animation animMove;
    public Animation animJump;

    public void Play()
    {
        animMove.Play();
        animJump.Play();
    }
}
public class Tumbleweed : MonoBehaviour 
{
    public Vector2 delay;

    public TwoAnims[] tw;

    public float timer;

    int cur;

    void Start()
    {
        cur = -1;
        // Float Range is inclusive, so each gap lies between delay.x and delay.y.
        timer = Random.Range(delay.x, delay.y);
        
    }

	void Update()
    {
        timer -= dMain.dt;
        if (timer <= 0)
        {
            // Picks a random entry other than the last one played, so no entry repeats back to
            // back unless it is the only one.
            List<int> candidates = new List<int>();
            for(int i = 0; i < tw.Length; i++)
            {
                if(i != cur || tw.Length == 1)
                {
                    candidates.Add(i);
                }
            }
            cur = candidates[Random.Range(0, candidates.Count)];
            tw[cur].Play();

            timer = Random.Range(delay.x, delay.y);
        }
    }
}
