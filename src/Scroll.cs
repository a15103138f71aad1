/*
 * Shows a resource-cost panel near a point. ShowScroll fills one icon and count slot per required
 * resource, clips the background to fit the count, and colours counts black or red by
 * GameRes.HaveRes. While shown, Update rechecks availability every frame, enlarges missing counts
 * and pulses their icons along curve. haveRes records whether every resource is available.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scroll : MonoBehaviour
{
	/// <summary>
	/// Minimum seconds between two pulses of missing-resource icons.
	/// </summary>
	const float noResAnimDelay = 0.5f;

	public tk2dSprite[] sprite;
	public tk2dTextMesh[] text;
	public Vector2[] offset;
	public float[] width;
	public Vector2 textOffset;
	public int maxSpr;
	public tk2dSprite rightSpr;
	public AnimationCurve curve;

	public float bgWidth;
	public float fullWidth;
	public float hFullWidth;
	public float rightWidth;

	public float addY;

	List<dHaveRes> resInfo;
	dRes[] curNeedRes;
	Vector3 curPos;
	public bool shown;

	public bool haveRes;
	public bool HaveRes { get { return haveRes; } }

	public bool Shown { get { return shown; } }

	tk2dClippedSprite bgSpr;

	public float animTimer;
	public bool isPlayed;

	public float noResTimer;
	
	public void ShowScroll(Vector3 pos, dRes[] needRes)
	{
		// Rebuilds only when hidden or given a different array reference. Passing the same array
		// again does nothing, even if its contents changed.
		if (!shown || curNeedRes != needRes)
		{
			Debug.Log("show scroll");
			isPlayed = false;
			// The first pulse for missing resources can start about 0.05 s after opening.
			noResTimer = 0.05f;
			animTimer = 0f;

			shown = true;
			curNeedRes = needRes;

			resInfo = new List<dHaveRes>();
			for (int i = 0; i < needRes.Length; i++ )
			{
				dHaveRes newRes = new dHaveRes();
				newRes.res = needRes[i];
				resInfo.Add(newRes);
			}

			Visible = true;

			// A zero position keeps the previous curPos, so contents can be refreshed without
			// moving the panel.
			if (pos != Vector3.zero)
			{
				curPos = pos;
			}

			// width holds one clip fraction per resource count, indexed by count - 1. needRes
			// therefore needs at least one entry, and sprite and text need maxSpr slots.
			SetPosAndRect(curPos, width[resInfo.Count - 1]);
			haveRes = true;
			int j = 0;
			for (; j < resInfo.Count; j++)
			{
				sprite[j].transform.position = new Vector3(
					curPos.x + offset[j].x - hFullWidth,
					curPos.y + offset[j].y + addY,
					sprite[j].transform.position.z);
				sprite[j].spriteId = GameConst.GetSmallProdSi(resInfo[j].res.type);
				sprite[j].renderer.enabled = true;
				sprite[j].scale = Vector3.one;

				text[j].transform.position = new Vector3(
					curPos.x + offset[j].x + textOffset.x - hFullWidth,
					curPos.y + offset[j].y + textOffset.y + addY,
					text[j].transform.position.z);
				text[j].text = resInfo[j].res.count.ToString();
				text[j].scale = Vector3.one;

				resInfo[j].have = GameRes.Instance.HaveRes(resInfo[j].res);
				if (resInfo[j].have)
				{
					text[j].color = Color.black;
				}
				else
				{
					haveRes = false;
					text[j].color = Color.red;
				}
				text[j].renderer.enabled = true;
			}
			for (; j < maxSpr; j++)
			{
				sprite[j].renderer.enabled = false;
				text[j].renderer.enabled = false;
			}
		}
	}

	public void Hide()
	{
		if(shown)
		{
			Debug.Log("hide scroll");
			shown = false;
			for (int i = 0; i < maxSpr; i++)
			{
				sprite[i].renderer.enabled = false;
				text[i].renderer.enabled = false;
			}
			Visible = false;
		}
	}

	private bool Visible
	{
		set
		{
			renderer.enabled = value;
			rightSpr.renderer.enabled = value;
		}
	}

	void SetPosAndRect(Vector3 newCenterPos, float prcnt)
	{
		// The panel's left edge is placed at center minus half of fullWidth. For example, bgWidth
		// 200, prcnt 0.5 and rightWidth 20 give clipWidth 100 and fullWidth 120, so the left edge
		// is at center.x - 60 and the right cap at left + 100.
		float clipWidth = bgWidth * prcnt;
		fullWidth = clipWidth + rightWidth;
		hFullWidth = fullWidth / 2f;

		bgSpr.ClipRect = new Rect(0, 0, prcnt, 1);
		transform.position = new Vector3(
			newCenterPos.x - hFullWidth,
			newCenterPos.y + addY,
			transform.position.z);
		rightSpr.transform.position = new Vector3(
			transform.position.x + clipWidth,
			transform.position.y,
			rightSpr.transform.position.z);
	}

	void CheckResources()
	{
		bool needAnim = false;
		if (resInfo != null && resInfo.Count > 0)
		{
			haveRes = true;
			int i = 0;

			foreach (dHaveRes needRes in resInfo)
			{
				bool res = GameRes.Instance.HaveRes(needRes.res);
				if (!res) haveRes = false;
				
				needRes.have = res;
				if (needRes.have)
				{
					text[i].color = Color.black;
				}
				else
				{
					text[i].color = Color.red;
					// A pulse starts only once noResTimer has run out. Restarting resets the timer
					// to noResAnimDelay, so pulses repeat at most every 0.5 s while anything is
					// missing.
					if (noResTimer <= 0)
						needAnim = true;
				}
				i++;
			}
		}

		if (needAnim)
		{
			noResTimer = noResAnimDelay;
			animTimer = 0f;
			isPlayed = true;
		}
	}

	void Start()
	{
		shown = false;
		haveRes = false;
		curNeedRes = null;
		bgSpr = GetComponent<tk2dClippedSprite>();
		bgWidth = bgSpr.GetBounds().size.x;
		// bgWidth must be measured before this first layout at half width.
		SetPosAndRect(new Vector3(0, 0, -1), 0.5f);
		Visible = false;
	}

	void Update()
	{
		if (shown)
		{
			if (noResTimer > 0)
			{
				noResTimer -= dMain.dt;
			}

			CheckResources();

			for (int i = 0; i < resInfo.Count; i++)
			{
				if (!resInfo[i].have)
					text[i].scale = Vector3.one * 1.15f;
				else
					text[i].scale = Vector3.one;
			}

			if (isPlayed)
			{
				float sc = curve.Evaluate(animTimer);

				for(int i = 0; i < resInfo.Count; i++)
				{
					if (!resInfo[i].have)
					{
						sprite[i].scale = new Vector3(sc, sc, 1);
					}
					else
					{
						sprite[i].scale = Vector3.one;
					}
				}
				animTimer += dMain.dt;
				// The pulse ends once animTimer passes the time of curve's last key.
				if (animTimer >= curve.keys[curve.length - 1].time)
				{
					isPlayed = false;
				}
			}			
		}
	}
}
