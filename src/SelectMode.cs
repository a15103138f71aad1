/*
 * Drives a difficulty panel whose three checkboxes act as radio buttons. Every click goes through
 * OnChangeCheck into Selected, which leaves only the box whose id matches checked. Mode converts
 * the selected id to a ProgrMode, and the static helpers map between ids and modes. The owner
 * calls MyUpdate to tick the controls and sets Visible to show them.
 */
using UnityEngine;

public class SelectMode : MonoBehaviour
{
	public Renderer bgRend;

	public dCheckBox checkRelax;
	public dCheckBox checkNormal;
	public dCheckBox checkExpert;

	public dGuiSimpleButton closeBtn;

	public tk2dTextMesh title;
	public tk2dTextMesh relaxDesc;
	public tk2dTextMesh normalDesc;
	public tk2dTextMesh expertDesc;

	private int selected;

	private bool visible;
	public bool Visible
	{
		get { return visible; }
		set
		{
			visible = value;
			bgRend.enabled = visible;
			checkRelax.Visible = visible;
			checkNormal.Visible = visible;
			checkExpert.Visible = visible;

			closeBtn.Visible = visible;

			title.renderer.enabled = visible;
			relaxDesc.renderer.enabled = visible;
			normalDesc.renderer.enabled = visible;
			expertDesc.renderer.enabled = visible;
		}
	}

	public void MyUpdate()
	{
		checkRelax.MyUpdate();
		checkNormal.MyUpdate();
		checkExpert.MyUpdate();

		closeBtn.MyUpdate();
	}


	public ProfileItem.ProgrMode Mode
	{
		get
		{
			return ModeById(selected);
		}
	}

	/// <summary>
	/// Ids are compared with the enum values, so each checkbox id must equal its mode's integer
	/// value. Unknown ids, including the initial -1, give normal.
	/// </summary>
	public static ProfileItem.ProgrMode ModeById(int id)
	{
		if (id == (int)ProfileItem.ProgrMode.relax)
		{
			return ProfileItem.ProgrMode.relax;
		}
		else if (id == (int)ProfileItem.ProgrMode.normal)
		{
			return ProfileItem.ProgrMode.normal;
		}
		else if (id == (int)ProfileItem.ProgrMode.expert)
		{
			return ProfileItem.ProgrMode.expert;
		}

		return ProfileItem.ProgrMode.normal;
	}

	/// <summary>
	/// Any mode other than the three listed maps to normal's value.
	/// </summary>
	public static int IdByMode(ProfileItem.ProgrMode mode)
	{
		if(mode == ProfileItem.ProgrMode.relax)
		{
			return (int)ProfileItem.ProgrMode.relax;
		}
		else if (mode == ProfileItem.ProgrMode.normal)
		{
			return (int)ProfileItem.ProgrMode.normal;
		}
		else if (mode == ProfileItem.ProgrMode.expert)
		{
			return (int)ProfileItem.ProgrMode.expert;
		}

		return (int)ProfileItem.ProgrMode.normal;
	}

	/// <summary>
	/// Writes Checked only when it must change. With sel 2, a checked box with id 0 is unchecked,
	/// and an unchecked box with id 2 is checked.
	/// </summary>
	public static void SetCheckById(dCheckBox check, int sel)
	{
		if (check.Checked)
		{
			if (sel != check.id)
			{
				check.Checked = false;
			}
		}
		else
		{
			if (sel == check.id)
			{
				check.Checked = true;
			}
		}
	}

	public int Selected
	{
		get
		{
			return selected;
		}
		set
		{
			SetCheckById(checkRelax, value);
			SetCheckById(checkNormal, value);
			SetCheckById(checkExpert, value);
			selected = value;
		}
	}

	/// <summary>
	/// Clicking an already checked box first toggles it off in dCheckBox. Setting Selected to its
	/// id checks it again, so one box stays selected.
	/// </summary>
	void OnChangeCheck(int id)
	{
		Selected = id;
	}

	void Awake()
	{
		// -1 means nothing is selected until Selected is set.
		selected = -1;
		Visible = false;
		checkRelax.OnChangeCheck = OnChangeCheck;
		checkNormal.OnChangeCheck = OnChangeCheck;
		checkExpert.OnChangeCheck = OnChangeCheck;
		title.text = Lang.GetText(43);
		checkRelax.Text = Lang.GetText(44);
		checkNormal.Text = Lang.GetText(45);
		checkExpert.Text = Lang.GetText(46);
		relaxDesc.text = Lang.GetText(47);
		normalDesc.text = Lang.GetText(48);
		expertDesc.text = Lang.GetText(49);
	}
}
