/*
 * Fills four labels with the damage, rate, magazine and reload speed of the GunAttribute that Data
 * stores under the key passed to SwitchGun.
 */
using UnityEngine;

public class GunPage : MonoBehaviour {

    public UILabel damageLabel;
    public UILabel rateLabel;
    public UILabel magazineLabel;
    public UILabel reloadSpeedLabel;

    void SwitchGun(string gunKey) {
        GunAttribute att = Data.Self[gunKey] as GunAttribute;
        damageLabel.text = "" + att.Damage;
        rateLabel.text = "" + att.Rate;
        magazineLabel.text = "" + att.Magazine;
        reloadSpeedLabel.text = "" + att.ReloadSpeed;
    }
}
