/*
 * Upgrade screen that compares the chosen gun at its current level with the next level, showing
 * stars, name, icon, stats and stat bars for each. OnUpgrade charges the upgrade price and raises
 * the level when money allows, and otherwise opens the more-money prompt. The panel redraws on
 * Data's gun update event and refreshes the money label on the money event, listening only while
 * enabled.
 */
using UnityEngine;

public class UpgradePanel : MonoBehaviour {
    public UISprite curLevelStar;
    public UILabel curNameLabel;

    public GameObject[] curGunIcons;
    public UILabel curPowerLabel;
    public UILabel curDamageLabel;
    public UILabel curRateLabel;
    public UILabel curCartridgeLabel;
    public UILabel curReloadSpeedLabel;
    public UISprite curDamageSlider;
    public UISprite curRateSlider;
    public UISprite curCartridgeSlider;
    public UISprite curReloadSpeedSlider;
    public UISprite nextLevelStar;
    public UILabel nextNameLabel;

    public GameObject[] nextGunIcons;
    public UILabel nextPowerLabel;
    public UILabel nextDamageLabel;
    public UILabel nextRateLabel;
    public UILabel nextCartridgeLabel;
    public UILabel nextReloadSpeedLabel;
    public UISprite nextDamageSlider;
    public UISprite nextRateSlider;
    public UISprite nextCartridgeSlider;
    public UISprite nextReloadSpeedSlider;

    public GameObject nextLevelPage;
    public GameObject maxLevelObject;
    public GameObject upgradeButton;
    public UILabel upgradePriceLabel;
    public UILabel moneyLabel;

    void OnEnable() {
        // Both handlers run once right away, so the panel is filled before any event fires.
        Data.gunUpdateEvent += OnUpdate;
        Data.moneyUpdateEvent += OnMoneyUpdate;
        OnUpdate();
        OnMoneyUpdate();
    }

    void OnDisable() {
        Data.gunUpdateEvent -= OnUpdate;
        Data.moneyUpdateEvent -= OnMoneyUpdate;
    }

    void OnMoneyUpdate() {
        moneyLabel.text = "" + Data.Self.Money;
    }

    public void OnUpgrade() {
        GunAttribute att = Data.Self[Data.Self.CurrentChooseGun] as GunAttribute;
        // Upgrades stop once Level reaches 6; the cast drops any fractional part from the amount
        // charged.
        if(att.Level < 6) {
            if(Data.Self.Money >= att.UpgradePrice) {
                Data.Self.Money -= (int)att.UpgradePrice;
                att.Level ++;
            } else {
                MoreMoneyPanel.self.NeedMoreMoney();
            }
        }
    }

    public void OnUpdate() {
        GunAttribute att = Data.Self[Data.Self.CurrentChooseGun] as GunAttribute;
        curLevelStar.fillAmount = 0.2f * att.Level;
        curNameLabel.text = att.name;
        // Icons are matched by object name, so each icon object must be named exactly after its
        // gun key; if none match, all stay hidden.
        for (int i = 0; i < curGunIcons.Length; i++) {
            curGunIcons[i].SetActive(curGunIcons[i].name == att.gunKey);
        }
        curPowerLabel.text = "" + att.Power;
        curDamageLabel.text = "" + att.Damage;
        curRateLabel.text = "" + att.Rate;
        curCartridgeLabel.text = "" + att.Magazine;
        curReloadSpeedLabel.text = "" + att.ReloadSpeed;
        // Bars divide by the growth value at index 5, so a Rate of 8 against 8 fills the bar.
        curDamageSlider.FillSprite(att.Damage, att.damageLevelGrowth[5]);
        curRateSlider.FillSprite(att.Rate, att.rateLevelGrowth[5]);
        curCartridgeSlider.FillSprite(att.Magazine, att.magazineLevelGrowth[5]);
        curReloadSpeedSlider.FillSprite(att.ReloadSpeed, att.reloadSpeedLevelGrowth[5]);

        // From Level 5 on, the next-level column and the upgrade button are hidden and the max
        // marker is shown.
        if (att.Level >= 5) {
            nextLevelPage.SetActive(false);
            upgradeButton.SetActive(false);
            maxLevelObject.SetActive(true);
        } else {
            nextLevelPage.SetActive(true);
            upgradeButton.SetActive(true);
            maxLevelObject.SetActive(false);
            // Previews one level up, so Level 2 shows 0.6 stars beside the current 0.4.
            nextLevelStar.fillAmount = 0.2f * (att.Level + 1);
            nextNameLabel.text = att.name;
            for (int i = 0; i < nextGunIcons.Length; i++) {
                nextGunIcons[i].SetActive(nextGunIcons[i].name == att.gunKey);
            }
            nextPowerLabel.text = "" + att.NextPower;
            nextDamageLabel.text = "" + att.NextDamage;
            nextRateLabel.text = "" + att.NextRate;
            nextCartridgeLabel.text = "" + att.NextMagazine;
            nextReloadSpeedLabel.text = "" + att.NextReloadSpeed;
            nextDamageSlider.FillSprite(att.NextDamage, att.damageLevelGrowth[5]);
            nextRateSlider.FillSprite(att.NextRate, att.rateLevelGrowth[5]);
            nextCartridgeSlider.FillSprite(att.NextMagazine, att.magazineLevelGrowth[5]);
            nextReloadSpeedSlider.FillSprite(att.NextReloadSpeed, att.reloadSpeedLevelGrowth[5]);

            // The price label changes only while another upgrade is offered.
            upgradePriceLabel.text = "" + att.UpgradePrice;
        }
    }
}
