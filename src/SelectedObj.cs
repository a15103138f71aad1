/*
 * Shows a selection marker whose scale follows curve. Show resets the timer, moves the sprite to
 * depth 950 and plays a sound. While shown, Update advances the timer by speed times dMain.dt and
 * scales the curve value by scale.
 */
using UnityEngine;

public class SelectedObj : MonoBehaviour 
{
	public AnimationCurve curve;
	public float scale;
	public float speed;

	Transform transf;
	tk2dSprite sprite;
	
	bool showed;
	float animTimer;

	public void Show()
	{
		showed = true;
        transf.position = new Vector3(transf.position.x, transf.position.y, 950f);
		sprite.renderer.enabled = true;
		animTimer = 0;
		SetScale();
        Effect.Instance.Play(Effect.sn.objectSelect);
	}

	public void Hide()
	{
		showed = false;
		sprite.renderer.enabled = false;
	}

	void Awake()
	{
		transf = GetComponent<Transform>();
		sprite = GetComponent<tk2dSprite>();
		showed = false;
	}

	void Update()
	{
		if (showed)
		{
			animTimer += speed * dMain.dt;
			SetScale();
		}
	}

	void SetScale()
	{
		float sc = curve.Evaluate(animTimer) * scale;
		sprite.scale = new Vector3(sc, sc, sprite.scale.z);
	}
}
