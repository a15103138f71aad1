/*
 * Runs the options window. Enter loads the checkboxes and sliders from the current profile and
 * shows them. Leave hides them, writes the values back to the profile and saves it. While the
 * window is open, the owner ticks every control through MyUpdate. Changes apply at once through
 * callbacks wired in Awake to the music, effect, cursor and screen singletons.
 */
using UnityEngine;

public class Options : MonoBehaviour
{
	public MeshRenderer bg;
	public MeshRenderer no_music;
	public MeshRenderer no_effects;

	public tk2dTextMesh wndTitle;

	public dGuiSimpleButton closeBtn;

	public dCheckBox muteCheckBox;
	public dCheckBox cursorCheckBox;
	public dCheckBox fullScreenCheckBox;

	public dSlider musicSlider;
	public dSlider effectsSlider;

	private bool visible;
	/// <summary>
	/// The silence markers are refreshed inside this setter because they also depend on visible.
	/// </summary>
	public bool Visible
	{
		get { return visible; }
		private set
		{
			visible = value;

			SetNoMusic();
			SetNoEffects();

			bg.enabled = visible;

			wndTitle.renderer.enabled = visible;
			
			closeBtn.Visible = visible;

			muteCheckBox.Visible = visible;
			cursorCheckBox.Visible = visible;
			fullScreenCheckBox.Visible = visible;
			
			musicSlider.Visible = visible;
			effectsSlider.Visible = visible;
		}
	}

	/// <summary>
	/// Hides by calling the close button's UseBtn instead of setting Visible directly.
	/// </summary>
	public void HideWithCallBack()
	{
		closeBtn.UseBtn();
	}

	public float Alpha
	{
		set
		{
			muteCheckBox.Alpha = value;
			cursorCheckBox.Alpha = value;
			fullScreenCheckBox.Alpha = value;

			musicSlider.Alpha = value;
			effectsSlider.Alpha = value;
		}
	}


	public void Enter()
	{
		SetOptionsFromProfile();

		closeBtn.Enter();

		// Greys out the fullscreen box when dScreen reports onlyFullscreen.
		fullScreenCheckBox.Enable = !dScreen.Instance.onlyFullscreen;

		Visible = true;
	}

	public void Leave()
	{
		Visible = false;
		SaveOptionsToProfile();
	}

	public void MyUpdate()
	{
		muteCheckBox.MyUpdate();
		cursorCheckBox.MyUpdate();
		fullScreenCheckBox.MyUpdate();
		musicSlider.MyUpdate();
		effectsSlider.MyUpdate();
		closeBtn.MyUpdate();
	}

	void SetOptionsFromProfile()
	{
		muteCheckBox.Checked = G.curProfile.options.mute;
		cursorCheckBox.Checked = G.curProfile.options.cursor;
		// The fullscreen box reflects the live Screen state, not the saved profile value.
		fullScreenCheckBox.Checked = Screen.fullScreen;
		musicSlider.Value = G.curProfile.options.music;
		effectsSlider.Value = G.curProfile.options.effects;
	}

	void SaveOptionsToProfile()
	{
		G.curProfile.options.mute = muteCheckBox.Checked;
		G.curProfile.options.cursor = cursorCheckBox.Checked;
		G.curProfile.options.fullscreen = fullScreenCheckBox.Checked;
		G.curProfile.options.music = musicSlider.Value;
		G.curProfile.options.effects = effectsSlider.Value;
		G.Profile.SaveData();
	}


	void Awake()
	{
		// Registers as G.Opt, starts hidden and survives scene loads through DontDestroyOnLoad
		// below.
		G.Opt = this;
		Visible = false;
		muteCheckBox.OnChangeCheck = OnChangeMute;
		cursorCheckBox.OnChangeCheck = OnChangeCursor;
		fullScreenCheckBox.OnChangeCheck = OnChangeFullScreen;
		musicSlider.OnChangeValue = OnChangeMusic;
		effectsSlider.OnChangeValue = OnChangeEffect;

		wndTitle.text = Lang.GetText(2);
		muteCheckBox.Text = Lang.GetText(7);
		cursorCheckBox.Text = Lang.GetText(8);
		fullScreenCheckBox.Text = Lang.GetText(9);

		DontDestroyOnLoad(this);
	}

	void SetNoMusic()
	{
		// The marker shows when the slider is at 0 or mute is checked, and only while the window
		// is visible. For example, music at 0.3 with mute off hides it.
		no_music.enabled = (musicSlider.Value == 0 || muteCheckBox.Checked) && visible;
	}

	void SetNoEffects()
	{
		no_effects.enabled = (effectsSlider.Value == 0 || muteCheckBox.Checked) && visible;
	}

	void OnChangeMusic()
	{
		Music.Instance.Volume = musicSlider.Value;
		SetNoMusic();
	}

	void OnChangeEffect()
	{
		Effect.Instance.Volume = effectsSlider.Value;
		SetNoEffects();
	}

	void OnChangeMute(int id)
	{
		Music.Instance.Mute = muteCheckBox.Checked;
		Effect.Instance.Mute = muteCheckBox.Checked;
		SetNoMusic();
		SetNoEffects();
	}

	void OnChangeCursor(int id)
	{
		G.Curs.CustomCursor = cursorCheckBox.Checked;
	}

	void OnChangeFullScreen(int id)
	{
		dScreen.Instance.FullScreen = fullScreenCheckBox.Checked;
		dScreen.Instance.inChangeMode = true;
		Debug.Log("full screen change");
	}
}
