/*
 * Checkbox built on dGuiItem. A click toggles Checked, plays a sound and reports the box's id
 * through OnChangeCheck. The check mark renders only while visible and checked, and a disabled box
 * is tinted grey.
 */
using UnityEngine;

public class dCheckBox : dGuiItem
{
	public int id;

	public tk2dTextMesh textMesh;
	public string Text
	{
		set { textMesh.text = value; }
	}

	public Renderer bg;

	public System.Action<int> OnChangeCheck;

	bool isChecked;
	public override bool Enable
	{
		set
		{
			base.Enable = value;

			if (value)
			{
				sprite.color = new Color(1, 1, 1, 1);
			}
			else
			{
				sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}	
		}
	}
	

	public override bool Visible
	{
		set
		{
			visible = value;
			rend.enabled = visible && isChecked;
			if(textMesh != null)
			{
				textMesh.renderer.enabled = visible;
			}
			if (bg != null)
			{
				bg.enabled = visible;
			}
		}
	}

	public bool Checked
	{
		get { return isChecked; }
		set { isChecked = value; rend.enabled = visible && isChecked; }
	}

	protected override void MyMouseClickDown()
	{
		// The toggle happens before the callback, so the handler sees the new state.
		Checked = !Checked;
		Effect.Instance.Play(Effect.sn.buttonClick);
		if(OnChangeCheck != null)
		{
			OnChangeCheck(id);
		}
	}

	void Awake()
	{
		Init();
		isChecked = false;
	}
}
