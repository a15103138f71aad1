/*
 * Shows or hides the authors background together with its back button, and passes per-frame
 * updates on to that button.
 */
using UnityEngine;

public class Authors : MonoBehaviour {
	public MeshRenderer authorsBg;
	public dGuiSimpleButton backBtn;

	public bool Visible {
		set {
			authorsBg.enabled = value;
			backBtn.Visible = value;
		}
	}
	public void Enter() {
		Visible = true;
	}
	public void Leave() {
		Visible = false;
	}
	public void MyUpdate() {
		backBtn.MyUpdate();
	}
}
