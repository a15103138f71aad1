/*
 * A name-entry dialog. On every update OK is enabled only if G.Profile.CheckUserName accepts the
 * typed text, and Cancel is enabled only when a profile already exists.
 */
using UnityEngine;

public class EnterName : MonoBehaviour {
	public InputText inputText;
	public dGuiSimpleButton okBtn;
	public dGuiSimpleButton cancelBtn;
	public MeshRenderer bg; 
	public tk2dTextMesh title;
	
	bool visible;
	public bool Visible {
		get { return visible; }
		set {
			visible = value;
			inputText.Visible = visible;
			okBtn.Visible = visible;
			cancelBtn.Visible = visible;
			bg.enabled = visible;
			title.renderer.enabled = visible;
			CheckBtnState();
		}
	}

	public void MyUpdate() {
		inputText.MyUpdate();
		okBtn.MyUpdate();
		cancelBtn.MyUpdate();
		CheckBtnState();
	}

	void CheckBtnState() {
		if (visible) {
			cancelBtn.Enable = !G.Profile.noProfile;
			okBtn.Enable = G.Profile.CheckUserName(inputText.Text);
		}
	}

	void Awake () {
		Visible = false;
		title.text = Lang.GetText(18);
		okBtn.Text = Lang.GetText(19);

		// For Russian, the cancel label is scaled down before its text is set.
		if (dMain.Instance.curLang == Lang.langs.rus)
			cancelBtn.textMesh.scale = new Vector3(0.8f, 0.8f, 1f);
		cancelBtn.Text = Lang.GetText(20);
	}
}
