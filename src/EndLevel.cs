/*
 * A level-complete screen driven by three states. LevelComplete lays out the panel for the
 * progress mode, reads the stars and play time from GameTimer, shows the shade and starts the
 * fireworks. After 2.5 s Update shows the panel and fades it in through changeAlpha. In the gui
 * state it completes one star every starsDelay seconds. Leave stops the fireworks and returns to
 * waiting. Awake registers the object with dMain and keeps it across scene loads.
 */
using UnityEngine;

public class EndLevel : MonoBehaviour {
	const float starsDelay = 0.5f;

	enum elStates { waitForLevelComplete, fireworks, gui };
	public MeshRenderer bg; 
	public tk2dSprite bgSpr;
	public tk2dTextMesh textMesh;
	public tk2dTextMesh timeTitleTxt;
	public tk2dTextMesh timeTxt;
	public dGuiSimpleButton okBtn;
	public dGuiSimpleButton restartBtn;

	public ParticleSystem fireworks;
	
	elStates state;

	int getStars;
	float showGuiTimer;
	CustomUtil.ChangeValueF changeAlpha;
	
	float starTimer;
	int iStar;

	public void Leave() {
		fireworks.Stop();
		Visible = false;
		G.Shade.Hide();
		state = elStates.waitForLevelComplete;
	}
	
	public void MyUpdate() {
		okBtn.MyUpdate();
		restartBtn.MyUpdate();
	}
	
	public void LevelComplete() {
		if (G.curProfile.CurProgress.mode == ProfileItem.ProgrMode.norush) {
			bgSpr.spriteId = 11;
			textMesh.scale = new Vector3(1.2f, 1.2f, 1.2f);
			textMesh.transform.localPosition = new Vector3(0, 6, 0);
		} else {
			bgSpr.spriteId = 0;
			textMesh.scale = new Vector3(1f, 1f, 1f);
			textMesh.transform.localPosition = new Vector3(-30, 101, 0);
		} 

		getStars = GameTimer.Instance.Stars;
		timeTitleTxt.text = Lang.GetText(27);
		timeTxt.text = GameTimer.GetMinSecStrByTime(GameTimer.Instance.playTime);

		// Alpha restarts at 0 so that the panel fades in from transparent once shown.
		changeAlpha.Value = 0.0f;
		state = elStates.fireworks;
		showGuiTimer = 0;
		starTimer = 0.0f;
		// Stars are completed from index 3 - getStars up to 2. With 2 stars earned, iStar starts
		// at 1 and completes stars[1] and then stars[2]. The first one fires on the first gui
		// frame because starTimer starts at 0.
		iStar = 3 - getStars;

		G.Shade.Show();
		fireworks.Play();
		Effect.Instance.Play(Effect.sn.endLevel);
	}

	bool Visible {
		set { 
			bg.enabled = value;
			textMesh.renderer.enabled = value;
	
			okBtn.Visible = value;
			restartBtn.Visible = value;
			
			timeTitleTxt.renderer.enabled = value;
			timeTxt.renderer.enabled = value;
		}
	}
	void SetAlpha(float val) {
		bgSpr.color = new Color(bgSpr.color.r, bgSpr.color.g, 
		                        bgSpr.color.b, val);
		textMesh.color =  new Color(textMesh.color.r, textMesh.color.g, 
		                            textMesh.color.b, val);

		// Both time texts take their RGB from textMesh and only their alpha from val.
		timeTitleTxt.color =  new Color(textMesh.color.r, textMesh.color.g, 
		                            	textMesh.color.b, val);
		timeTxt.color =  new Color(textMesh.color.r, textMesh.color.g, 
		                            textMesh.color.b, val);

		okBtn.Alpha = val;
		restartBtn.Alpha = val;
	}

	void Awake() {
		dMain.Instance._EndLevel = this;
	
		changeAlpha = new CustomUtil.ChangeValueF(1.5f, SetAlpha);
		state = elStates.waitForLevelComplete;
		
		Visible = false;

		textMesh.text = Lang.GetText(25);

		DontDestroyOnLoad(this);
	}
	
	void Update() {
		if (state == elStates.waitForLevelComplete) {
		} else if (state == elStates.fireworks) {
			showGuiTimer += dMain.npDt;
			if (showGuiTimer >= 2.5f) {
				Visible = true;
				// In norush mode the time labels are turned off again right after Visible enabled
				// them.
				if (G.curProfile.CurProgress.mode == ProfileItem.ProgrMode.norush) {
					timeTitleTxt.renderer.enabled = false;
					timeTxt.renderer.enabled = false;
				}

				changeAlpha.Change(1.0f);
				okBtn.Enter();
				restartBtn.Enter();
				state = elStates.gui;
			}
		} else if (state == elStates.gui) {
			starTimer -= dMain.npDt;
			if (starTimer <= 0.0f && iStar < 3) {
				G.GI.stars[iStar].Complete();
				iStar += 1;
				starTimer = starsDelay;
			}
		}
		// changeAlpha advances every frame in every state, including while waiting.
		changeAlpha.UpdateVal(dMain.npDt);
	}
	
}
