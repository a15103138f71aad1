/*
 * Train that, once Move is called, starts its smoke and a movement sound and then shifts its world
 * position by speed times dMain.npDt every frame from then on.
 */
using UnityEngine;

public class Train : MonoBehaviour 
{
    /// <summary>
    /// Set in Start, so it is null before the train's Start has run.
    /// </summary>
    public static Train Instance;

    public Vector3 speed;
    public ParticleSystem smoke;

    bool isMoving;

    Transform transf;

    public void Move()
    {
        isMoving = true;
        smoke.Play();
        Effect.Instance.Play(Effect.sn.trainMove);
    }

    void Start() 
    {
        Instance = this;

        transf = GetComponent<Transform>();

        isMoving = false;
    }

    void Update()
    {
        if (isMoving)
        {
            transf.position += speed * dMain.npDt;
        }
    }
}
