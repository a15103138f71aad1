/*
 * Animated GUI button driven by its owner's MyUpdate. A MouseTrack fed with the hit test reports
 * enter, hover and leave, which fade the highlight in and out. A press while hovered plays the
 * click-scale curve forward and takes focus. On release, OnMouseUp fires if the pointer is still
 * over the button, and the curve plays back. Start must run first, since it creates the tracker
 * and reads the curve length.
 */
using UnityEngine;

public class dGuiButton : MonoBehaviour
{
	tk2dSprite sprite;

	const float alphaSpeed = 5f;
	
	public AnimationCurve onMouseClickCurve;

	public tk2dBaseSprite spriteBgNorm;
	public tk2dBaseSprite spriteBgHighLight;
	public tk2dBaseSprite btnIcon;

	public tk2dTextMesh textMesh;

	/// <summary>
	/// событие на отпускание кнопки мышки на кнопке
	/// </summary>
	public System.Action OnMouseUp;

	CustomUtil.MouseTrack mT;

	float animTimer;
	float enterAnimTime;

	/// <summary>
	/// 1 plays the click curve forward, -1 backward and 0 means idle. alphaUp uses the same scheme
	/// for the highlight fade.
	/// </summary>
	int clickUp;
	int alphaUp;
	float alpha;

	bool focused;
	
	bool enable;
	bool visible;

	public bool Visible
	{
		set
		{
			visible = value;

			if (textMesh != null)
			{
				textMesh.renderer.enabled = visible;
			}
			sprite.renderer.enabled = visible;
			if (spriteBgNorm != null)
			{
				spriteBgNorm.renderer.enabled = visible;
			}
			if (btnIcon != null)
			{
				btnIcon.renderer.enabled = visible;
			}
			if (spriteBgHighLight != null)
			{
				spriteBgHighLight.renderer.enabled = visible;
			}
		}
	}

	public bool Enable
	{
		get { return enable; }
		set
		{
			enable = value;
		}
	}

	public string Text
	{
		set
		{
			if (textMesh != null)
			{
				textMesh.text = value;
				textMesh.Commit();
			}
		}
	}

	Vector3 baseScale;

	public void MyUpdate()
	{
		if (!visible)
		{
			return;
		}

		// anim is captured before the step, so the frame that reaches an end still applies the
		// final scale.
		bool anim = clickUp != 0;
		if (clickUp == 1)
		{
			animTimer += dMain.dt;
			if (animTimer >= enterAnimTime)
			{
				clickUp = 0;
				animTimer = enterAnimTime;
			}
		}
		else if (clickUp == -1)
		{
			animTimer -= dMain.dt;
			if (animTimer <= 0f)
			{
				clickUp = 0;
				animTimer = 0f;
			}
		}
		if (anim)
		{
			SetScale(onMouseClickCurve.Evaluate(animTimer));
		}

		if (alphaUp == 1)
		{
			// alphaSpeed 5 makes a full fade take 0.2 s.
			alpha += alphaSpeed * dMain.dt;
			if (alpha >= 1f)
			{
				alpha = 1f;
				alphaUp = 0;
			}
			SetHLAlpha();
		}
		else if (alphaUp == -1)
		{
			alpha -= alphaSpeed * dMain.dt;
			if (alpha <= 0f)
			{
                alpha = 0f;
                alphaUp = 0;
			}
			SetHLAlpha();
		}

		mT.MyUpdate(CheckMouseOn());
		// The highlight does not fade in while this button holds focus or while the mouse is
		// already down.
		if (mT.IsEnter && !focused && enable && !dMain.isMouseDown)
		{
			alphaUp = 1;
			Effect.Instance.Play(Effect.sn.buttonActivate);
		}
		if (mT.IsLeave && !focused)
        {
            alphaUp = -1;
        }
		if (mT.IsHover && enable && dMain.isMouseClickDown)
		{
			clickUp = 1;
			focused = true;
			alphaUp = -1;
			Effect.Instance.Play(Effect.sn.buttonClick);
		}
		if (dMain.isMouseClickUp)
		{
			// Focus is not required here, so a release over an enabled button fires OnMouseUp even
			// if the press began elsewhere.
			if (mT.IsHover && enable)
			{
				if (OnMouseUp != null)
				{
					OnMouseUp();
				}
			}

			if (focused)
			{
				clickUp = -1;
				focused = false;
				if (mT.IsHover)
				{
					alphaUp = 1;
				}
			}
		}
		if (mT.IsHover)
		{
			dCursor.SetCursorState(1);
		}
	}

	bool CheckMouseOn()
	{
		return dMain.TestMouseOn(sprite);
	}

	void Awake()
	{
		sprite = GetComponent<tk2dSprite>();
	}

	void SetScale(float sc)
	{
		// The icon takes precedence over the text, matching how Start picked baseScale.
		if (btnIcon != null)
		{
			btnIcon.scale = baseScale * sc;
		}
		else if (textMesh != null)
		{
			textMesh.scale = baseScale * sc;
			textMesh.Commit();
		}
	}

	void SetHLAlpha()
	{
		spriteBgHighLight.color = new Color(spriteBgHighLight.color.r,
			spriteBgHighLight.color.g,
			spriteBgHighLight.color.b,
			alpha);
	}

	void Start()
	{
		if (btnIcon != null)
		{
			baseScale = btnIcon.scale;
		}
		else if (textMesh != null)
		{
			baseScale = textMesh.scale;
		}

		mT = new CustomUtil.MouseTrack();
		focused = false;
		clickUp = 0;
		alphaUp = 0;
		alpha = 0f;
		animTimer = 0f;
        Enable = true;

		SetHLAlpha();
		// The highlight renderer is enabled but starts at alpha 0, so it stays invisible until
		// hovered.
		spriteBgHighLight.renderer.enabled = true;
			
		enterAnimTime = onMouseClickCurve[onMouseClickCurve.length - 1].time;
		SetScale(onMouseClickCurve.Evaluate(0));
	}
}
