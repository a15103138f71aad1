/*
 * Fades a sprite icon in and out and pulses its scale along an animation curve, all advanced in
 * Update with dMain.npDt. ShowIcon and HideIcon only set the fade direction in upAlpha. Update
 * then moves alpha at alphaSpeed until it reaches 0 or 1, and disables the renderer when a
 * fade-out ends. SetActionIcon picks the sprite, and the chosen icon also decides whether it
 * pulses by itself every period seconds.
 */
using UnityEngine;

public class ActionIcon : MonoBehaviour {
	public enum actionIcon_t { noWay, noWorkers, axe, hand, pick,
		d, stateNoWay, stateBroken, stateFreeze, stateNoTotem };
	/// <summary>
	/// Maps each actionIcon_t value, by its integer position, to a sprite id, so the array needs
	/// one entry per enum member in declaration order.
	/// </summary>
	static readonly int[] siIcon = new int[]
	{ 40, 41, 38, 39, 42, 0, 21, 45, 46, 44 };

	const float animSpeed = 2.0f;
	const float alphaSpeed = 7.0f;
	const float minAlpha = 0.0f;
	const float maxAlpha = 1.0f;

	public AnimationCurve curve;
	const float period = 10.0f;

	tk2dSprite sprite;
	MeshRenderer rend;

	actionIcon_t curIcon;
	bool changeScale;

	int upAlpha;
	float alpha;

	bool isPlaying;
	float periodTimer;
	float animTimer;
	float playTime;

	bool shown;
	public bool IsShown { get { return shown; } }

	public void ShowIcon() {
		shown = true;
		rend.enabled = true;
		upAlpha = 1;
		alpha = 0.0f;
		sprite.color = new Color(1, 1, 1, alpha);
		sprite.scale = new Vector3(1, 1, 1);
	}
	public void SetActionIcon(actionIcon_t icon) {
		sprite.spriteId = siIcon[(int)icon];
		curIcon = icon;
	}

	public void HideIcon(bool withAction) {
		shown = false;
		upAlpha = -1;
		changeScale = withAction;
	}

	public void PlayScaledAnim() {
		if (!isPlaying) {
			isPlaying = true;
			animTimer = 0.0f;
		}
	}

	void Awake () {
		sprite = GetComponent<tk2dSprite>();
		sprite.SortingOrder = -2;
		rend = GetComponent<MeshRenderer>();
		rend.enabled = false;
		shown = false;

		upAlpha = 0;
		alpha = 0.0f;

		isPlaying = false;
		// A random starting phase, so several icons created together do not pulse at the same
		// moment.
		periodTimer = Random.Range(0.0f, period);
		animTimer = 0.0f;
		// The curve needs at least one key, and the time of its last key sets playTime.
		playTime = curve[curve.length - 1].time;
	}

	void Update () {
		float dt = dMain.npDt;
		if (upAlpha == 1) {
			alpha += alphaSpeed * dt;
			if (alpha >= maxAlpha) {
				alpha = maxAlpha;
				upAlpha = 0;
			}
			sprite.color = new Color(1, 1, 1, alpha);
		} else if (upAlpha == -1) {
			alpha -= alphaSpeed * dt;
			if (alpha <= minAlpha) {
				alpha = minAlpha;
				upAlpha = 0;
				rend.enabled = false;
			}
			if (changeScale) {
				// With changeScale set, the icon shrinks as it fades: alpha 1 gives scale 1, alpha
				// 0.4 gives 0.7 and alpha 0 gives 0.5.
				float k = 0.5f + alpha / 2.0f;
				sprite.scale = new Vector3(k, k, 1);
			}
			sprite.color = new Color(1, 1, 1, alpha);
		}

		if (isPlaying) {
			// The timer runs at twice frame time, so a curve ending at time 1 plays in 0.5 s.
			animTimer += animSpeed * dt;
			if (animTimer >= playTime) {
				animTimer = playTime;
				isPlaying = false;
			}
			float k = curve.Evaluate(animTimer);
			sprite.scale = new Vector3(k, k, 1);
		}

		// The self-pulse depends on enum order: it covers stateBroken, stateFreeze and
		// stateNoTotem but not stateNoWay.
		if (curIcon > actionIcon_t.d &&
		    curIcon != actionIcon_t.stateNoWay) {
			periodTimer += dt;
			if (periodTimer >= period) {
				periodTimer = 0.0f;
				PlayScaledAnim();
			}
		}
	}
}
