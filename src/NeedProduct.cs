/*
 * Pops up a background and product icon. The first Show plays a scale animation through CurveAnim,
 * which Update advances by dMain.dt and which writes back through SetScale.
 */
using UnityEngine;
using CustomUtil;

public class NeedProduct : MonoBehaviour 
{
	public MeshRenderer bg;
	public tk2dSprite icon;
	public AnimationCurve scaleCurve;

	private bool showed;
	private CurveAnim scaleAnim;

	public void Show(int sprId)
	{
		if (!showed)
		{
			bg.enabled = true;

			icon.spriteId = sprId;
			icon.renderer.enabled = true;
			scaleAnim.Play(3f, 0.5f);
			showed = true;
		}
		else
		{
			if (sprId != icon.spriteId)
				icon.spriteId = sprId;
		}
	}

	public void Hide()
	{
		if (showed)
		{
			bg.enabled = false;
			icon.renderer.enabled = false;
			showed = false;
		}
	}

	void SetScale(float sc)
	{
		icon.scale = new Vector3(sc, sc, 1);
	}

	void Start()
	{
		scaleAnim = new CurveAnim(scaleCurve, SetScale);
		// Forcing showed true lets Hide pass its guard, so both renderers start disabled.
		showed = true;
		Hide();
	}

	void Update()
	{
		scaleAnim.Update(dMain.dt);
	}
}
