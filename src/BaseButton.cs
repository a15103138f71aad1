/*
 * Turns a tk2d sprite into a button. While the button is visible, Update tests the mouse against
 * the sprite and reports enter, leave and clickDown through mouseActionCallBack, tagged with id
 * and Position. mEnter and mLeave form a latch, so enter and leave fire once per crossing rather
 * than every frame. An optional first child sprite is a lock overlay that is shown only while
 * Locked. Enable and Locked both write the sprite colour, so whichever was set last decides the
 * tint.
 */
using UnityEngine;

public class BaseButton : MonoBehaviour {
	public MiddleGI.ButtonMouseAction mouseActionCallBack;
	public int id;
		
	tk2dSprite sprite;
	Renderer rend;
	Transform transf;

	tk2dSprite spriteUp;
	Renderer rendUp;
	Transform transfUp;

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
		}
	}
	public bool Enable {
		get { return enable; }
		set {
			// Changing Enable while hovered re-arms mLeave, so the next hovered frame fires enter
			// again.
			if (enable != value && mHover)
				mLeave = true;
			enable = value;
			if (enable) sprite.color = enableCol;
			else sprite.color = disableCol;
		}
	}
	public bool Locked {
		get { return locked; }
		set {
			locked = value;
			if (spriteUp != null) rendUp.enabled = locked;
			if (locked) sprite.color = lockedCol;
			else sprite.color = enableCol;
		}
	}
	public Vector3 Position {
		get { return transf.position; }
		set {
			transf.position = value;
			if (transfUp != null)
				transfUp.position = value + new Vector3(0, 0, -0.5f);
		}
	}
	public int SpriteId {
		get { return sprite.spriteId; }
		set { sprite.spriteId = value; }
	}
	public int LockedSpriteId {
		get { return spriteUp.spriteId; }
		set { spriteUp.spriteId = value; }
	}

	public bool Hover {
		get { return mHover; }
	}
	
	/// <summary>
	/// mLeave starts true so that the first hover after a reset fires enter.
	/// </summary>
	public void Reset() {
		mHover = false;
		mEnter = false;
		mLeave = true;
	}
	
	bool CheckMouseOn() {
		return dMain.TestMouseOn(sprite);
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
		sprite = GetComponent<tk2dSprite>();

		// x and y are rounded to whole units and z is kept; the child overlay gets the same
		// rounding below.
		transf.position = new Vector3(Mathf.Round(transf.position.x),
		                              Mathf.Round(transf.position.y), 
		                              transf.position.z);
		
		if (transf.childCount > 0) transfUp = transf.GetChild(0);
		else transfUp = null;
		if (transfUp != null) {
			rendUp = transfUp.GetComponent<Renderer>();
			spriteUp = transfUp.GetComponent<tk2dSprite>();
			transfUp.position = 
				new Vector3(Mathf.Round(transfUp.position.x),
		            		Mathf.Round(transfUp.position.y), 
		            		transfUp.position.z);
		}
	}
	/// <summary>
	/// Assign must run first, because Enable and Locked write to the sprite and renderer that it
	/// looks up.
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
		// While hidden, no callbacks fire and mHover keeps its last value.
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
		// A clickDown fires on every frame in which dMain.isMouseClickDown holds during hover, but
		// only when enabled and not locked. Enter and leave ignore those flags.
		if (mHover && dMain.isMouseClickDown && enable && !locked) {
			MouseClick();
			if (mouseActionCallBack != null)
				mouseActionCallBack(id, 
                         MiddleGI.btnMouseAction_t.clickDown, Position);
		}
	}
}
