/*
 * TapOnStart shows the loading overlay, then starts loading the scene named main asynchronously.
 */
using UnityEngine;

public class MainPanel : MonoBehaviour {

    public void TapOnStart() {
        LoadingPanel.self.Show();
        Application.LoadLevelAsync("main");
    }

}
