/*
 * Runs the failure screen. Retry reloads the current mission's scene, and main returns to the main
 * scene, showing a ready interstitial and caching another. Both actions show the loading overlay
 * first and remove the ad when an ad controller exists, and enabling the panel removes it too.
 */
using UnityEngine;

public class MissionFailedPanel : MonoBehaviour {

    public void OnRetry() {
        LoadingPanel.self.Show();
        MissionAttribute att = Data.Self["mission"] as MissionAttribute;
        Mission missionData = att[Data.Self.CurrentMission];
        Application.LoadLevelAsync(missionData.missionKey);
        if (AdMobController.self) {
            AdMobController.self.DestroyAd();
        }
    }

    public void OnMain() {
        LoadingPanel.self.Show();
        Application.LoadLevelAsync("main");
        if (AdMobController.self) {
            AdMobController.self.DestroyAd();
        }

        if (ChartboostController.isReady()) {
            ChartboostController.show();
        }
        ChartboostController.cache();
    }

    void OnEnable() {
        if (AdMobController.self) {
            AdMobController.self.DestroyAd();
        }
    }
}
