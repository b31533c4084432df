/*
 * Toggles the exit dialog with the Escape key, which Unity reports for the Android back button.
 * Back closes it, and ConfirmExit ends the Flurry session before quitting.
 */
using UnityEngine;

public class ExitGamePanel : MonoBehaviour {
	
	public static ExitGamePanel self;
	
	public GameObject exitPanel;
	
	void Awake () {
		self = this;
	}
	
	void Update () {
	
		if (Input.GetKeyUp(KeyCode.Escape)) {
			exitPanel.SetActive(!exitPanel.activeSelf);
		}
	}
	
	#region EVENT_HANDLER
	#region UI_HANDLER
	public void Back() {
		exitPanel.SetActive(false);
	}
	
	public void ConfirmExit() {
		FlurryUtil.EndSession();
		Application.Quit();
	}
	#endregion UI_HANDLER
	#endregion EVENT_HANDLER
}
