/*
 * A profile picker panel. itemList shows the saved user names. Each row shows either an add button
 * for an empty slot or a delete button for an existing profile. Visible and ReloadPlayerList both
 * recompute those buttons from G.Profile. ApplyPlayerSettings pushes the current profile's volume,
 * mute, cursor and fullscreen options to their owners.
 */
using UnityEngine;

public class ChangePlayer : MonoBehaviour {
	public MeshRenderer bg; 
	public tk2dTextMesh title;
	public dGuiSimpleButton[] addBtns;
	public dGuiSimpleButton[] deleteBtns;
	public dGuiSimpleButton okBtn;
	public dGuiSimpleButton cancelBtn;

	public dItemList itemList;

	bool visible;
	public bool Visible {
		set { 
			visible = value;
			bg.enabled = visible;
			title.renderer.enabled = visible;
			okBtn.Visible = visible;
			cancelBtn.Visible = visible;
			itemList.Visible = visible;
			SetBtnsVisible();
		}
	}

	public void MyUpdate() {
		okBtn.MyUpdate();
		cancelBtn.MyUpdate();
		itemList.MyUpdate();
		// addBtns and deleteBtns are indexed together, so deleteBtns must be at least as long as
		// addBtns.
		for (int i = 0; i < addBtns.Length; ++i) {
			addBtns[i].MyUpdate();
			deleteBtns[i].MyUpdate();
		}
	}

	public void ReloadPlayerList() {
		Debug.Log("Reload player list");
		itemList.size = G.Profile.profile.items.Count;
		for (int i = 0; i < itemList.size; ++i) {
			itemList.items[i].text = G.Profile.profile.items[i].userName;
		}
		// Rows past the profile count are blanked, which assumes the profile count never exceeds
		// itemList.maxSize.
		for (int i = itemList.size; i < itemList.maxSize; ++i) {
			itemList.items[i].text = string.Empty;
		}
		itemList.Active = G.Profile.profile.curProfile;
		SetBtnsVisible();
	}
	public void ApplyPlayerSettings() {
		Music.Instance.Volume = G.curProfile.options.music;
		Effect.Instance.Volume = G.curProfile.options.effects;
		Music.Instance.Mute = G.curProfile.options.mute;
		Effect.Instance.Mute = G.curProfile.options.mute;
		G.Curs.CustomCursor = G.curProfile.options.cursor;
		dScreen.Instance.FullScreen = G.curProfile.options.fullscreen;
	}

	void SetBtnsVisible() {
		for (int i = 0; i < addBtns.Length; ++i) {
			bool old = i < G.Profile.profile.items.Count;
			addBtns[i].Visible = visible && !old;
			// Delete is hidden when only one profile remains, so the last profile cannot be
			// removed from this panel.
			deleteBtns[i].Visible = visible && old && 
				(G.Profile.profile.items.Count > 1);
		}
	}
		
	void Awake () {
		title.text = Lang.GetText(10);

		okBtn.Text = Lang.GetText(19);
	
		Visible = false;
	}
}
