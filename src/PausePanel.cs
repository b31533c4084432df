/*
 * Pause menu whose slider changes the camera's rotation sensitivity live; the value is saved to
 * Data when the menu closes, and the buttons resume play or return to the main scene.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {
    public UISlider sensitiveSlider;

    public void SetSensitive() {
        // UISlider.current is the slider raising this callback, so this method must be wired as
        // that slider's change handler.
        CameraRotate.self.sensitive = UISlider.current.value;
    }

    void OnEnable() {
        sensitiveSlider.value = CameraRotate.self.sensitive;
    }

    void OnDisable() {
        Data.Self.MoveSensitive = CameraRotate.self.sensitive;
    }

    public void Resume() {
        GameState.self.Resume();
    }

    public void Back() {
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
}
