/*
 * Fills the mission result screen from Player's figures: hit, headshot and remaining-HP
 * percentages, the experience each one earned, total experience and money, and the rank, shown by
 * activating the object with the matching name. A coroutine then animates the level bar over about
 * one second and shows the level-up popup at each threshold crossed. The buttons return to the
 * main scene, retry the current mission or load the next one.
 */
using UnityEngine;
using System.Collections;

public class MissionCompletePanel : MonoBehaviour {
    public GameObject playPanel;

    public UILabel hitRatePercentLabel;
    public UILabel headShootPercentLabel;
    public UILabel hpRemainPercentLabel;

    public UILabel hitRateExpLabel;
    public UILabel headShootExpLabel;
    public UILabel hpRemainExpLabel;

    public GameObject[] rankLabels;

    public UILabel expLabel;
    public UILabel moneyLabel;
    public UILabel levelLabel;
    public UISprite levelSlider;
    public GameObject levelBar;

    void OnEnable() {
        if (AdMobController.self) {
            AdMobController.self.DestroyAd();
        }
        OnUpdate();
    }

    void OnDisable() {
    }

    public void OnUpdate() {
        // The {0:0%} format multiplies by 100 and rounds, so a rate of 0.756 shows as 76%.
        hitRatePercentLabel.text = string.Format("{0:0%}", Player.self.HitRate);
        headShootPercentLabel.text = string.Format("{0:0%}", Player.self.HeadShootRate);
        hpRemainPercentLabel.text = string.Format("{0:0%}", Player.self.HpRate);

        hitRateExpLabel.text = "" + (int)Player.self.HitRateExp;
        headShootExpLabel.text = "" + (int)Player.self.HeadShootExp;
        hpRemainExpLabel.text = "" + (int)Player.self.HpExp;

        expLabel.text = "" + (int)Player.self.Exp;
        moneyLabel.text = "" + Player.self.Money;

        StartCoroutine(TweenLevelSlider(Player.self.PreExp, Player.self.PreLevel, Player.self.Exp));

        for(int i = 0; i < rankLabels.Length; i ++) {
            rankLabels[i].SetActive(rankLabels[i].name == Player.self.Rank);
        }
    }

    /// <summary>
    /// preValue is the experience already held inside preLevel and exp is the amount earned; over
    /// about one second of frames, the shown total runs from preValue to preValue + exp.
    /// </summary>
    IEnumerator TweenLevelSlider(float preValue, int preLevel, float exp) {
        PlayerAttribute att = Player.self.Config;
        levelLabel.text = string.Format("{0:D2}", preLevel);
        if (CheckLevel(preLevel, att.levelExps.Length - 1)) yield break;

        float timer = 0;
        float preserveExp = 0;
        while (timer < 1) {
            // With a threshold of 100, a preValue of 80 and an exp of 50, the bar fills just past
            // timer 0.4. The level then rises and preserveExp becomes 100, so at timer 1 the bar
            // shows 30 over the next level's threshold.
            levelSlider.fillAmount = (preValue + timer * exp - preserveExp) / att.levelExps[preLevel];
            if (preValue + timer * exp > att.levelExps[preLevel] + preserveExp) {
                preserveExp += att.levelExps[preLevel];
                preLevel++;
                // Reaching the last levelExps index ends the animation and shows MAX in place of
                // the bar.
                if (CheckLevel(preLevel, att.levelExps.Length - 1)) yield break;
                preLevel = Mathf.Clamp(preLevel, 0, att.levelExps.Length - 1);
                LevelUpPanel.self.Show(preLevel);
                levelLabel.text = string.Format("{0:D2}", preLevel);
            }
            timer += Time.deltaTime;
            yield return 0;
        }
    }

    bool CheckLevel(int level, int maxLevel) {
        if (level >= maxLevel) {
            levelLabel.text = "MAX";
            levelBar.SetActive(false);
            return true;
        } else {
            return false;
        }
    }

    public void OnMain() {
        LoadingPanel.self.Show();
        Application.LoadLevelAsync("main");
        if (AdMobController.self) {
            AdMobController.self.DestroyAd();
        }

        // Shows the interstitial ad only if one is ready, and calls cache whether or not one was
        // shown.
        if (ChartboostController.isReady()) {
            ChartboostController.show();
        }
        ChartboostController.cache();
    }

    public void OnRetry() {
        LoadingPanel.self.Show();
        MissionAttribute att = Data.Self["mission"] as MissionAttribute;
        Mission missionData = att[Data.Self.CurrentMission];
        Application.LoadLevelAsync(missionData.missionKey);
        if (AdMobController.self) {
            AdMobController.self.DestroyAd();
        }
    }

    public void OnNext() {
        int level = Data.Self.CurrentMission + 1;
        MissionAttribute att = Data.Self["mission"] as MissionAttribute;
        // On the last mission this button does nothing: it shows no overlay and loads no scene.
        if(level >= att.missions.Length) {
            return;
        }
        LoadingPanel.self.Show();
        // CurrentMission is advanced before loading, so a later retry uses the new index.
        Data.Self.CurrentMission = level;
        Mission missionData = att[level];
        Application.LoadLevelAsync(missionData.missionKey);
        if (AdMobController.self) {
            AdMobController.self.DestroyAd();
        }
    }
}
