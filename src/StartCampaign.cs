/*
 * Shows the loading overlay, then loads the scene whose key is stored for Data's current mission
 * index.
 */
using UnityEngine;

public class StartCampaign : MonoBehaviour {
    public void LoadCampaign() {
        LoadingPanel.self.Show();
        MissionAttribute att = Data.Self["mission"] as MissionAttribute;
        Mission missionData = att[Data.Self.CurrentMission];
        Application.LoadLevelAsync(missionData.missionKey);
    }
}
