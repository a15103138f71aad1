/*
 * An in-level pause menu run as a small state machine. In gameMenu it updates its own buttons, in
 * options it passes updates to G.Opt, in ynMess to G.YNMess, and in gameProcess it does nothing.
 * Restart, map and exit each open a yes/no message. OK runs OnRestartLevel, OnGoToMap or
 * Application.Quit, and Cancel reopens the menu. Enter rebinds the shared G.YNMess buttons to this
 * menu's handlers each time it opens.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {
	enum gameMenuState { gameProcess, gameMenu, options, ynMess };
	public MeshRenderer bg; 
	public dGuiSimpleButton resumeBtn;
	public dGuiSimpleButton restartBtn;
	public dGuiSimpleButton optionsBtn;
	public dGuiSimpleButton mapBtn;
	public dGuiSimpleButton exitBtn;

	/// <summary>
	/// Both actions are called without a null check, so they must be set before the matching
	/// message can be confirmed.
	/// </summary>
	public System.Action OnRestartLevel;
	public System.Action OnGoToMap;

	gameMenuState state;

	public void Enter() {
		G.Shade.Show();
		Visible = true;
		resumeBtn.Enter();
		restartBtn.Enter();
		optionsBtn.Enter();
		mapBtn.Enter();
		exitBtn.Enter();
		G.YNMess.okBtn.OnMouseUp = OnYNMessageOkClick;
		G.YNMess.cancelBtn.OnMouseUp = OnYNMessageCancelClick;
		state = gameMenuState.gameMenu;
	}

	public void Leave() {
		G.Shade.Hide();
		Visible = false;
		state = gameMenuState.gameProcess;
	}

	public void MyUpdate() {
		if (state == gameMenuState.gameProcess) {
			return;
		} else if (state == gameMenuState.gameMenu) {
			resumeBtn.MyUpdate();
			restartBtn.MyUpdate();
			optionsBtn.MyUpdate();
			mapBtn.MyUpdate();
			exitBtn.MyUpdate();
		} else if (state == gameMenuState.options) {
			G.Opt.MyUpdate();
		} else if (state == gameMenuState.ynMess) {
			G.YNMess.MyUpdate();
		}
	}

	bool Visible {
		set { 
			bg.enabled = value;
			resumeBtn.Visible = value;
			restartBtn.Visible = value;
			optionsBtn.Visible = value;
			mapBtn.Visible = value;
			exitBtn.Visible = value;
		}
	}

	void Awake() {
		dMain.Instance._GameMenu = this;
		Visible = false;
		// resumeBtn gets no handler in this class.
		restartBtn.OnMouseUp = OnRestartClick;
		optionsBtn.OnMouseUp = OnOptionsClick;
		mapBtn.OnMouseUp = OnMapClick;
		exitBtn.OnMouseUp = OnExitClick;
		state = gameMenuState.gameProcess;

		resumeBtn.Text = Lang.GetText(13);
		restartBtn.Text = Lang.GetText(14);
		optionsBtn.Text = Lang.GetText(2);
		mapBtn.Text = Lang.GetText(17);	
		exitBtn.Text = Lang.GetText(4);	
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Closing the options returns straight to the menu buttons while the shade stays on.
	/// </summary>
	void OnOptionsOkClick() {
		state = gameMenuState.gameMenu;
		G.Opt.Leave();
		Visible = true;
	}

	void OnYNMessageOkClick() {
		if (G.YNMess.curMess == YNMessage.ynMessType.restartLevel) {
			OnRestartLevel();
		} else if (G.YNMess.curMess == YNMessage.ynMessType.toMap) {
			OnGoToMap();
		} else if (G.YNMess.curMess == YNMessage.ynMessType.exitGameFromLevel) {
			Application.Quit();
		} 
		// After any confirmation the menu closes fully and the shade is removed.
		state = gameMenuState.gameProcess;
		G.YNMess.Visible = false;	
		G.Shade.Hide();
	}

	void OnYNMessageCancelClick() {
		state = gameMenuState.gameMenu;
		G.YNMess.Visible = false;	
		// Enter shows the shade again and rebinds the dialog buttons before the menu reappears.
		Enter();
	}

	void OnRestartClick() {
		state = gameMenuState.ynMess;
		G.YNMess.Show(YNMessage.ynMessType.restartLevel, false);
		Visible = false;	
	}

	void OnOptionsClick() {
		state = gameMenuState.options;
		G.Opt.closeBtn.OnMouseUp = OnOptionsOkClick;
		G.Opt.Enter();
		Visible = false;	
	}

	void OnMapClick() {
		state = gameMenuState.ynMess;
		G.YNMess.Show(YNMessage.ynMessType.toMap, false);
		Visible = false;	
	}

	void OnExitClick() {
		state = gameMenuState.ynMess;
		G.YNMess.Show(YNMessage.ynMessType.exitGameFromLevel, false);
		Visible = false;	
	}
}
