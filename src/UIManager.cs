/*
 * Sets up the in-mission interface. Awake hides all child panels, creates the ad if an ad
 * controller exists, and shows the ready panel one second later. The other methods switch to the
 * play, fail or complete panel.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
    public static UIManager self;

    public GameObject readyPanel;

    public GameObject failPanel;
    public GameObject playPanel;
    public GameObject completePanel;

    void Awake() {
        self = this;
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        // Invoke finds ShowReady by name, so renaming that method silently stops the ready panel
        // from appearing.
        Invoke("ShowReady", 1);

        if (AdMobController.self) {
            AdMobController.self.CreateAd();
        }
    }

    public void ShowReady() {
        readyPanel.SetActive(true);
    }
 
    public void MissionFailedOver() {
        failPanel.SetActive(true);
    }

    public void OnMissionStart() {
        readyPanel.SetActive(false);
        playPanel.SetActive(true);
        // Starting the mission also sets the game state to run.
        GameState.currentState = eGameState.run;
    }

    public void MissionCompleteOver() {
        completePanel.SetActive(true);
    }
}
