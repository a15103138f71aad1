/*
 * Yes/no dialog singleton. Show picks localized text for the message type, chooses a one- or
 * two-button background and shows the buttons; the owner ticks it through MyUpdate. Awake
 * registers it as G.YNMess, sets the button captions and keeps it across scene loads.
 * HideWithCallBack presses whichever button means dismissal.
 */
using UnityEngine;

public class YNMessage : MonoBehaviour
{
	/// <summary>
	/// Background sprite ids for the two-button and the yes-only layouts.
	/// </summary>
	const int siYN = 7;
	const int siY = 8;

	public enum ynMessType
	{
		deletePlayer = 0,
		atLeastOnePlayer = 1,
		playersLimitIsExceeded = 2,
		nameAlreadyExist = 3,
		emptyName = 4,
		restartLevel = 5,
		toMap = 6,
		exitGameFromGame = 7,
		exitGameFromLevel = 8,
		timeIsUp = 9,
		survey = 10,
		skipTutor = 11,
		changeExpertMode = 12,
		changeNormalMode = 13,
		changeRelaxMode = 14,
	}

	/// <summary>
	/// Type passed to the last Show; it stays set after hiding.
	/// </summary>
	public ynMessType curMess;

	public tk2dSprite bg;
	public dGuiSimpleButton okBtn;
	public dGuiSimpleButton cancelBtn;

	public tk2dTextMesh textMesh;

	public void Show(ynMessType mess, bool onlyYes)
	{
		curMess = mess;

		if (curMess == ynMessType.deletePlayer)
		{
			Text = Lang.GetText(50);
		}
		else if (curMess == ynMessType.atLeastOnePlayer)
		{
			Text = Lang.GetText(51);
		}
		else if (curMess == ynMessType.playersLimitIsExceeded)
		{
			Text = Lang.GetText(52);
		}
		else if (curMess == ynMessType.nameAlreadyExist)
		{
			Text = Lang.GetText(53);
		}
		else if (curMess == ynMessType.emptyName)
		{
			Text = Lang.GetText(54);
		}
		else if (curMess == ynMessType.restartLevel)
		{
			Text = Lang.GetText(55);
		}
		else if (curMess == ynMessType.toMap)
		{
			Text = Lang.GetText(56);
		}
		else if (curMess == ynMessType.exitGameFromLevel)
		{
			Text = Lang.GetText(57);
		}
		else if (curMess == ynMessType.exitGameFromGame)
		{
			Text = Lang.GetText(58);
		}
		else if (curMess == ynMessType.timeIsUp)
		{
			Text = Lang.GetText(59);
		}
		else if (curMess == ynMessType.survey)
		{
			Text = Lang.GetText(60);
		}
		else if (curMess == ynMessType.skipTutor)
		{
			Text = Lang.GetText(51);
		}
		else if (curMess == ynMessType.changeExpertMode)
		{
			Text = Lang.GetText(49);
		}
		else if (curMess == ynMessType.changeNormalMode)
		{
			Text = Lang.GetText(48);
		}
		else if (curMess == ynMessType.changeRelaxMode)
		{
			Text = Lang.GetText(47);
		}

		Visible = true;

		okBtn.Enter();
		cancelBtn.Enter();

		if (onlyYes)
		{
			bg.spriteId = siY;
		}
		else
		{
			bg.spriteId = siYN;
		}

		// Visible = true above has just shown cancel, so the yes-only case must hide it again
		// afterwards.
		onlyOk = onlyYes;
		if(onlyOk)
		{
			cancelBtn.Visible = false;
		}
	}
	bool visible;
	bool onlyOk;

	public bool Visible
	{
		get { return visible; }
		set
		{
			visible = value;
			bg.renderer.enabled = visible;

			okBtn.Visible = visible;
			cancelBtn.Visible = visible;

			textMesh.renderer.enabled = visible;
		}
	}

	/// <summary>
	/// With only one button the ok button is pressed; otherwise cancel is pressed, so dismissal
	/// counts as no.
	/// </summary>
	public void HideWithCallBack()
	{
		if (onlyOk)
		{
			okBtn.UseBtn();
		}
		else
		{
			cancelBtn.UseBtn();
		}
	}

	public string Text
	{
		set { textMesh.text = value; }
	}

	public void MyUpdate()
	{
		okBtn.MyUpdate();
		// In yes-only mode cancel is not ticked, so it cannot react.
		if(!onlyOk)
		cancelBtn.MyUpdate();
	}

	void Awake()
	{
		G.YNMess = this;
		Visible = false;
		okBtn.Text = Lang.GetText(19);
		cancelBtn.Text = Lang.GetText(20);
		if (dMain.Instance.curLang == Lang.langs.rus)
		{
			// Shrinks the cancel caption to 0.8 when the language is rus.
			cancelBtn.textMesh.scale = new Vector3(0.8f, 0.8f, 1f);
		}
		DontDestroyOnLoad(this);
	}
}
