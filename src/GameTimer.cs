/*
 * A level timer and star rating. Start reads the current level's gold, silver and bronze limits
 * for the profile mode and places two markers along the progress bar. StartTimer runs a short
 * intro that fills dProgress. Update then adds dMain.dt to playTime and lowers prize from 3 as
 * each limit passes. Each drop plays a sound, drops a GUI star and fades a marker. In expert mode,
 * passing bronze ends the level through dMain. norush mode zeros the limits and prize and hides
 * objToHide.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {
	enum gtStates { waitForStarting, playIntro, process, paused };

	public static GameTimer Instance;

	//Records info
	public float playTime;

	//GUI info
	public tk2dTextMesh timerText;
	public tk2dSprite star1;
	public tk2dSprite star2;
	public Renderer[] objToHide;
	public float hHeight;

	public System.Action<bool> PausedChange;
	bool paused;
	/// <summary>
	/// The setter notifies PausedChange; Start writes the field directly, so no notification is
	/// sent there.
	/// </summary>
	public bool Paused { 
		get { return paused; }
		set { 
			paused = value;
			if (PausedChange != null) 
				PausedChange(paused);
		}
	}

	dProgress progress;
	
	gtStates state;
	float introProgr;
	
	int prize;
	float goldTime;
	float silverTime;
	float bronzeTime;
	
	CustomUtil.ChangeValueF changeAlpha;

	public static string GetMinSecStrByTime(float timeSec) {
		// Formats whole seconds as mm:ss. For example, 125.7 gives min 2 and sec 5, so the result
		// is "02:05". Minutes are not capped, so 6000 gives "100:00".
		int min = (int)(timeSec / 60);
		string minStr;
		if (min < 10)
			minStr = "0" + min;
		else 
			minStr = min.ToString();
		
		int sec = (int)timeSec - min * 60;
		string secStr;
		if (sec < 10)
			secStr = "0" + sec;
		else 
			secStr = sec.ToString();
		return minStr + ":" + secStr;
	}

	public void StartTimer() {
		state = gtStates.playIntro;
		Paused = false;
	}

	public void SetTimeInfoToProfile() {
		// The profile takes a zero-based level index, while LevelInfo.level is one-based.
		G.curProfile.CurProgress.UpdateLvlInfo(
			LevelInfo.Instance.level - 1, playTime);
	}

	public int Stars {
		get { return prize; }
	}

	void Start () {
		Instance = this;
		paused = true;
		prize = 3;
		playTime = 0;
	
		progress = GetComponent<dProgress>();
		progress.Progress = 0;
		progress.Visible = true;
		
		changeAlpha = new CustomUtil.ChangeValueF(1.5f, SetAlpha);

		int levelIndex = LevelInfo.Instance.level - 1;
		if (G.curProfile.CurProgress.mode == ProfileItem.ProgrMode.normal) {
			goldTime = LevelList.Instance.items[levelIndex].timeGold;
			silverTime = LevelList.Instance.items[levelIndex].timeSilver;
			bronzeTime = LevelList.Instance.items[levelIndex].timeBronze;
		} else if (G.curProfile.CurProgress.mode == ProfileItem.ProgrMode.expert) {
			goldTime = LevelList.Instance.items[levelIndex].expertTimeGold;
			silverTime = LevelList.Instance.items[levelIndex].expertTimeSilver;
			bronzeTime = LevelList.Instance.items[levelIndex].expertTimeBronze;
		} else if (G.curProfile.CurProgress.mode == ProfileItem.ProgrMode.norush) {
			goldTime = 0;
			silverTime = 0;
			bronzeTime = 0.0f;
			prize = 0;
			for (int i = 0; i < objToHide.Length; ++i) {
				objToHide[i].renderer.enabled = false;
			}
			
		}
		if (G.curProfile.CurProgress.mode != ProfileItem.ProgrMode.norush) {
			// Maps each limit onto the range hHeight to -hHeight relative to bronzeTime. For
			// example, with hHeight 50, goldTime 30 and bronzeTime 60, the marker lands at 50 -
			// 100*30/60 = 0. Both markers take star1's x and z.
			star1.transform.localPosition = new Vector3(star1.transform.localPosition.x,
				hHeight - hHeight * 2 * goldTime / bronzeTime,
				star1.transform.localPosition.z);
			star2.transform.localPosition = new Vector3(star1.transform.localPosition.x,
				hHeight - hHeight * 2 * silverTime / bronzeTime,
				star1.transform.localPosition.z);
		}

		introProgr = 0.0f;
		state = gtStates.waitForStarting;
	}

	void Update () {
		if (state == gtStates.waitForStarting) {
			return;
		}
		if (state == gtStates.playIntro) {
			// The intro fills the bar in about 0.67 s using dMain.npDt, while playTime below uses
			// dMain.dt.
			introProgr += 1.5f * dMain.npDt;
			if (introProgr >= 1.0f) {
				introProgr = 1.0f;
				state = gtStates.process;
			}
			progress.Progress = introProgr;
		}
		else if (state == gtStates.process) {
			playTime += dMain.dt;
	
			// Only the limit for the current prize is checked each frame. If one long frame passes
			// two limits, the second star drops on the next frame.
			if (prize == 3) {
				if (playTime > goldTime) {
					prize = 2;
					changeAlpha.Value = 1.0f;
					changeAlpha.Change(0.0f);
					NoTime();
				}
			} else if (prize == 2) {
				if (playTime > silverTime) {
					prize = 1;
					changeAlpha.Value = 1.0f;
					changeAlpha.Change(0.0f);
					NoTime();
				}
			} else if (prize == 1) {
				if (playTime > bronzeTime) {
					prize = 0;
					progress.Progress = 0;
					NoTime();
					// Only expert mode ends the level when bronze passes; other modes keep
					// counting.
					if (G.curProfile.Mode == ProfileItem.ProgrMode.expert) {
						dMain.Instance.TimeIsUp();
					}
				}
			}

			if (timerText != null)
				timerText.text = ((int)playTime).ToString();
		
			// The bar shows the remaining share of bronzeTime. For example, bronze 60 and playTime
			// 45 give 0.25. In norush prize is 0, so the bar keeps the full value left by the
			// intro.
			if (prize > 0) {
				if (playTime > bronzeTime) {
					progress.Progress = 0;
				} else {
					progress.Progress = (bronzeTime - playTime) / bronzeTime;
				}
			} 
			changeAlpha.UpdateVal(dMain.dt);
		} else if (state == gtStates.paused) {
		}

	}

	void NoTime() {
		Effect.Instance.Play(Effect.sn.noTime);
		// prize has already been lowered at this point, so successive drops hit stars[0], then
		// stars[1], then stars[2].
		G.GI.stars[2 - prize].Fall();
	}
	
	void SetAlpha(float val) {
		// The fade targets the marker of the limit just passed: star1 after gold and star2 after
		// silver.
		if (prize == 2)
			star1.color = new Color(
				star1.color.r, star1.color.g, star1.color.b, val);
		else if (prize == 1)
			star2.color = new Color(
				star2.color.r, star2.color.g, star2.color.b, val);
	}
	
}
