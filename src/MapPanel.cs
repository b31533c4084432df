/*
 * Runs the map screen's three tabs, map, gun and store, and shows each tab's highlight icon
 * together with its panel. On enable it opens the map tab and draws the player's level and
 * experience bar. It keeps the money label in step with Data's money update event until it is
 * disabled.
 */
using UnityEngine;

public class MapPanel : MonoBehaviour {
    public GameObject mapPanel;
    public GameObject gunPanel;
    public GameObject storePanel;

    public GameObject mapChooseIcon;
    public GameObject gunChooseIcon;
    public GameObject storeChooseIcon;

    public UILabel moneyLabel;
    public UILabel levelLabel;
    public UISprite expSprite;

    void OnEnable() {
        ShowMapPanel();
        PlayerAttribute att = Data.Self.GetConfig<PlayerAttribute>("Player");
        // With 10 levelExps entries, att.Level 0 to 8 shows the level number and fills the bar
        // with experience over that level's threshold, while 9 or above shows MAX with an empty
        // bar.
        if (att.Level < att.levelExps.Length - 1) {
            levelLabel.text = "lv " + string.Format("{0:D2}", Data.Self.PlayerLevel);
            expSprite.fillAmount = Data.Self.Experience / att.levelExps[Data.Self.PlayerLevel];
        } else {
            levelLabel.text = "lv MAX";
            expSprite.fillAmount = 0;
        }
        OnUpdateMoney();
        Data.moneyUpdateEvent += OnUpdateMoney;
    }

    void OnDisable() {
        Data.moneyUpdateEvent -= OnUpdateMoney;
    }

    void OnUpdateMoney() {
        moneyLabel.text = "" + Data.Self.Money;
    }

    public void ShowMapPanel() {
        // SetActive(true) on a panel that is already active does not call OnEnable, so the message
        // is sent by hand to make the map panel refresh anyway.
        if (mapPanel.activeSelf) {
            mapPanel.SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);
        }
        mapPanel.SetActive(true);
        gunPanel.SetActive(false);
        storePanel.SetActive(false);
        mapChooseIcon.SetActive(true);
        gunChooseIcon.SetActive(false);
        storeChooseIcon.SetActive(false);
    }

    public void ShowGunPanel() {
        mapPanel.SetActive(false);
        gunPanel.SetActive(true);
        storePanel.SetActive(false);
        mapChooseIcon.SetActive(false);
        gunChooseIcon.SetActive(true);
        storeChooseIcon.SetActive(false);
    }

    public void ShowStorePanel() {
        mapPanel.SetActive(false);
        gunPanel.SetActive(false);
        storePanel.SetActive(true);
        mapChooseIcon.SetActive(false);
        gunChooseIcon.SetActive(false);
        storeChooseIcon.SetActive(true);
    }
}
