/*
 * Shows a level-up popup with the new level as two digits and the HP gained over the previous
 * level; Awake sets self for global access.
 */
using UnityEngine;

public class LevelUpPanel : MonoBehaviour {
    public static LevelUpPanel self;

    public GameObject levelUpPanel;
    public UILabel hpGrowthLabel;
    public UILabel levelLabel;

    void Awake() {
        self = this;
    }

    public void Show(int level) {
        PlayerAttribute att = Data.Self.GetConfig<PlayerAttribute>("Player");
        // Level 0 has no previous entry, so its HP label is left unchanged; with hpOnLevel of 100
        // and 120, level 1 shows 20.
        if(level >= 1) {
            hpGrowthLabel.text = "" + (att.hpOnLevel[level] - att.hpOnLevel[level - 1]);
        }
        levelLabel.text = string.Format("{0:D2}", level);

        levelUpPanel.SetActive(true);
    }

    public void Hide() {
        levelUpPanel.SetActive(false);
    }
}
