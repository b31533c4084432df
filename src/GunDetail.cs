/*
 * Shows the stats, star rating and buy or upgrade state of the gun chosen in Data, and redraws
 * whenever Data raises its gun update event. OnEnable subscribes and draws at once, and OnDisable
 * unsubscribes, so the panel listens only while it is shown. OnBuy and OnUpgrade change the chosen
 * gun's GunAttribute, but neither redraws the panel directly.
 */
using UnityEngine;

public class GunDetail : MonoBehaviour {
    public UILabel nameLabel;
    public UISprite icon;
    public UISprite levelStar;
    public UILabel powerLabel;
    public UILabel damageLabel;
    public UILabel rateLabel;
    public UILabel cartridgeLabel;
    public UILabel reloadLabel;
    public UISprite damageSlider;
    public UISprite rateSlider;
    public UISprite cartridgeSlider;
    public UISprite reloadSlider;

    public GameObject upgradeButton;

    public GameObject buyButton;
    public GameObject readyButton;
    public UILabel priceLabel;

    void OnEnable() {
        Data.gunUpdateEvent += OnGunUpdate;
        // Draws once right away so the panel is filled even if no event fires while it is shown.
        OnGunUpdate();
    }

    void OnDisable() {
        Data.gunUpdateEvent -= OnGunUpdate;
    }

    public void OnBuy() {
        GunAttribute att = Data.Self[Data.Self.CurrentChooseGun] as GunAttribute;
        // Buys only when money covers the whole unlock price, otherwise opens the more-money
        // prompt and changes nothing; the cast drops any fractional part from the amount charged.
        if(Data.Self.Money >= att.unlockPrice) {
            Data.Self.Money -= (int)att.unlockPrice;
            att.Unlock();
        } else {
            MoreMoneyPanel.self.NeedMoreMoney();
        }
    }

    public void OnUpgrade() {
        GunAttribute att = Data.Self[Data.Self.CurrentChooseGun] as GunAttribute;
        // Increments only while Level is below 6, so repeated calls stop at 6.
        if(att.Level < 6) {
            att.Level++;
        }
    }

    public void OnGunUpdate() {
        GunAttribute att = Data.Self[Data.Self.CurrentChooseGun] as GunAttribute;

        nameLabel.text = "" + att.gunKey;
        icon.spriteName = att.iconName;
        icon.MakePixelPerfect();

        // Each level fills a fifth of the star bar, so Level 3 gives 0.6 and Level 5 fills it.
        levelStar.fillAmount = 0.2f * att.Level;
        powerLabel.text = "" + att.Power;
        damageLabel.text = "" + att.Damage;
        rateLabel.text = "" + att.Rate;
        cartridgeLabel.text = "" + att.Magazine;
        reloadLabel.text = "" + att.ReloadSpeed;

        // Each bar is the current stat divided by the growth table's index-5 entry, so a Damage of
        // 30 against a value of 60 fills half the bar.
        FillSprite(damageSlider, att.Damage, att.damageLevelGrowth[5]);
        FillSprite(rateSlider, att.Rate, att.rateLevelGrowth[5]);
        FillSprite(cartridgeSlider, att.Magazine, att.magazineLevelGrowth[5]);
        FillSprite(reloadSlider, att.ReloadSpeed, att.reloadSpeedLevelGrowth[5]);

        // Locked guns show Buy with the unlock price, and unlocked guns show Upgrade and Ready
        // with the upgrade price in the same label.
        if(!att.Unlocked){
            upgradeButton.SetActive(false);
            buyButton.SetActive(true);
            priceLabel.text = "" + att.unlockPrice;
            readyButton.SetActive(false);
        } else {
            upgradeButton.SetActive(true);
            buyButton.SetActive(false);
            priceLabel.text = "" + att.UpgradePrice;
            readyButton.SetActive(true);
        }
    }

    /// <summary>
    /// The float division has no guard, so a full value of zero gives an infinite or NaN fill.
    /// </summary>
    void FillSprite(UISprite sprite, float current, float full) {
        float p = current / full;
        sprite.fillAmount = p;
    }
}
