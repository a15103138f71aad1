/*
 * Uses the same hover and click latch as BaseButton, but draws a separate icon sprite over this
 * object's own background sprite. Hit testing uses a d2DCollider on the object if one is present,
 * and otherwise the icon sprite. Enable and Locked tint only the icon. Visible toggles both the
 * background and icon renderers. Position works in local space.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	const float bgY = 84.0f;

	public MiddleGI.ButtonMouseAction mouseActionCallBack;
	public int id;

	public tk2dSprite icon;
	tk2dSprite bg;
	
	Renderer rend;
	Transform transf;

	tk2dSprite spriteUp;
	Renderer rendUp;
	Transform transfUp;

	d2DCollider coll;
	
	Color enableCol = new Color(1, 1, 1, 1);
	Color disableCol = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	Color lockedCol = new Color(0.3f, 0.3f, 0.3f, 0.8f);
	
	bool visible;
	bool enable;
	bool locked;
	
	bool mHover;
	bool mEnter;
	bool mLeave;
	
	public bool Visible {
		get { return visible; }
		set {
			visible = value;
			rend.enabled = visible;
			icon.renderer.enabled = visible;
		}
	}
	public bool Enable {
		get { return enable; }
		set {
			// Changing Enable while hovered re-arms mLeave, so enter fires again on the next
			// hovered frame.
			if (enable != value && mHover)
				mLeave = true;
			enable = value;
			if (enable) icon.color = enableCol;
			else icon.color = disableCol;
		}
	}
	public bool Locked {
		get { return locked; }
		set {
			locked = value;
			if (spriteUp != null) rendUp.enabled = locked;
			if (locked) icon.color = lockedCol;
			else icon.color = enableCol;
		}
	}
	public Vector3 Position {
		get { return transf.localPosition; }
		// The setter always flattens z to 0 in local space.
		set { transf.localPosition = new Vector3(value.x, value.y, 0); }
	}
	public int SpriteId {
		set { 
			icon.spriteId = value;
			// These three icon ids switch the background to sprite 2, and every other id uses
			// background sprite 1.
			if (value == 65 ||
			    value == 74 ||
			    value == 68) {
				bg.spriteId = 2;
			} else {
				bg.spriteId = 1;
			}
			
		}
	}
	public int LockedSpriteId {
		get { return spriteUp.spriteId; }
		set { spriteUp.spriteId = value; }
	}
	
	public bool Hover {
		get { return mHover; }
	}
	
	public void Reset() {
		mHover = false;
		mEnter = false;
		mLeave = true;
	}
	
	bool CheckMouseOn() {
		// Without a d2DCollider the icon sprite's own hit test is used instead.
		if (coll == null) 
			return dMain.TestMouseOn(icon);
		else 
			return coll.TestPoint(dMain.mousePos);
	}
	void MouseEnter() {
	}
	void MouseLeave() {		
	}
	void MouseClick() {	
	}
	
	void Assign() {
		transf = GetComponent<Transform>();
		rend = GetComponent<Renderer>();
		bg = GetComponent<tk2dSprite>();

		coll = GetComponent<d2DCollider>();
		
		// The overlay is found by the child name "UpSpr". Without such a child spriteUp stays
		// null, and Locked skips the overlay.
		if (transf.childCount > 0) transfUp = transf.Find("UpSpr");
		else transfUp = null;
		if (transfUp != null) {
			rendUp = transfUp.GetComponent<Renderer>();
			spriteUp = transfUp.GetComponent<tk2dSprite>();
		}
	}
	/// <summary>
	/// Enable and Locked write icon.color, so icon must already be assigned when Awake runs.
	/// </summary>
	void Awake () {
		Assign();
		Enable = true;
		Locked = false;
		Reset();
	}
	
	void Start () {
	}
	
	void Update () {
		if (!visible) return;
		
		mHover = CheckMouseOn();
		if (mHover) {
			if (mLeave) {
				mEnter = true;
				mLeave = false;
				MouseEnter();
				if (mouseActionCallBack != null)
					mouseActionCallBack(id, 
                            MiddleGI.btnMouseAction_t.enter, Position);
			}
		} else if (mEnter) {
			mLeave = true;
			mEnter = false;
			MouseLeave();
			if (mouseActionCallBack != null)
				mouseActionCallBack(id, 
                            MiddleGI.btnMouseAction_t.leave, Position);
		}
		// Clicks need hover plus dMain.isMouseClickDown, and also enabled and not locked; enter
		// and leave fire regardless of those flags.
		if (mHover && dMain.isMouseClickDown && enable && !locked) {
			MouseClick();
			if (mouseActionCallBack != null)
				mouseActionCallBack(id, 
                         MiddleGI.btnMouseAction_t.clickDown, Position);
		}
	}
}
