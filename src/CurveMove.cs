/*
 * Slides the object's local position along the straight line from begin to end. An AnimationCurve
 * over time gives the distance travelled as a fraction of that line. Play toggles direction: the
 * first call and every second call after it run forward, and the others run backward. Every call
 * first puts the object at begin and shows the buttons in btns. Start must run before Play because
 * it caches the transform, direction, distance and curve length. Update advances the timer by
 * up*speed*dt, and when a backward run reaches zero the buttons are hidden again.
 */
using UnityEngine;

public class CurveMove : MonoBehaviour
{
    public bool playAutomatically;
    public float speed = 1;
    public AnimationCurve curve;
    public Vector2 begin;
    public Vector2 end;
    public dGuiSimpleButton[] btns;

    public bool move;
    public float moveTimer;

    Transform transf;

    public Vector2 res;
    public Vector2 dir;
    public float scale;

    /// <summary>
    /// 0 before the first Play, then 1 for forward or -1 for backward; Update multiplies the timer
    /// step by it.
    /// </summary>
    int up;
    public int Up { get { return up; } }

    public float length;

    public void Play()
    {
        if (up == 0)
        {
            up = 1;
        }
        else
        {
            up = -up;
        }

        transf.localPosition = new Vector3(begin.x, begin.y, transf.localPosition.z);
        move = true;
        if ((btns != null) && (btns.Length > 0))
        {
            for (int i = 0; i < btns.Length; i++)
            {
                btns[i].Visible = true;
            }
        }
    }

    void Start()
    {
        transf = GetComponent<Transform>();

        res = end - begin;
        scale = res.magnitude;
        dir = res;
        dir.Normalize();
        move = false;
        moveTimer = 0;
        up = 0;

        // Time of the last key marks the end of the forward run. Curve values scale the
        // begin-to-end distance: a value of 0.5 with begin (0,0) and end (10,0) puts the object at
        // x=5.
        length = curve[curve.length - 1].time;

        if (playAutomatically)
            Play();
    }

    void Update()
    {
        if (move)
        {
            float dt = Time.deltaTime;

            // On a backward run up is -1, so the timer counts down toward 0 at the same speed.
            moveTimer += up * speed * dt;
            float evalCoof = curve.Evaluate(moveTimer) * scale;

            if (up == 1)
            {
                if (moveTimer < length)
                {
                    transf.localPosition = new Vector3(begin.x + dir.x * evalCoof, begin.y + dir.y * evalCoof, transf.localPosition.z);
                }
                else
                {
                    // Past the last key the object snaps exactly to end, so a large dt cannot
                    // leave it short of or beyond the target.
                    transf.localPosition = new Vector3(end.x, end.y, transf.localPosition.z);
                }

                if (moveTimer >= length)
                    move = false;
            }
            else if (up == -1)
            {
                if (moveTimer > 0)
                {
                    transf.localPosition = new Vector3(begin.x + dir.x * evalCoof, begin.y + dir.y * evalCoof, transf.localPosition.z);
                }
                else
                {
                    transf.localPosition = new Vector3(begin.x, begin.y, transf.localPosition.z);
                }

                if (moveTimer <= 0)
                {
                    move = false;
                    if ((btns != null) && (btns.Length > 0))
                    {
                        for (int i = 0; i < btns.Length; i++)
                        {
                            btns[i].Visible = false;
                        }
                    }
                }
            }
        }
    }
}
