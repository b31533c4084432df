/*
 * Detail view for the props item chosen in Data: it activates the spec object named after the
 * item's key, sets the icon, and shows the prices for packs of 1, 5 and 10. Each buy handler
 * charges the matching price and adds that many to the count when money suffices, and otherwise
 * opens the more-money prompt. The view redraws on Data's props update event while it is enabled.
 */
using UnityEngine;

public class PropsDetail : MonoBehaviour {

    public GameObject[] specs;
    public UISprite icon;

    public UILabel buy1PriceLabel;
    public UILabel buy5PriceLabel;
    public UILabel buy10PriceLabel;

    public void OnBuy1() {
        PropsAttribute att = Data.Self[Data.Self.CurrentChooseProps] as PropsAttribute;
        // The check allows equality, so money can drop to exactly zero.
        if (Data.Self.Money >= att.buy1Price) {
            Data.Self.Money -= att.buy1Price;
            att.Count++;
        } else {
            MoreMoneyPanel.self.NeedMoreMoney();
        }
    }

    public void OnBuy5() {
        PropsAttribute att = Data.Self[Data.Self.CurrentChooseProps] as PropsAttribute;
        if (Data.Self.Money >= att.buy5Price) {
            Data.Self.Money -= att.buy5Price;
            att.Count += 5;
        } else {
            MoreMoneyPanel.self.NeedMoreMoney();
        }
    }

    public void OnBuy10() {
        PropsAttribute att = Data.Self[Data.Self.CurrentChooseProps] as PropsAttribute;
        if (Data.Self.Money >= att.buy10Price) {
            Data.Self.Money -= att.buy10Price;
            att.Count += 10;
        } else {
            MoreMoneyPanel.self.NeedMoreMoney();
        }
    }

    void OnEnable() {
        Data.propsUpdateEvent += OnUpdateUI;
        OnUpdateUI();
    }

    void OnDisable() {
        Data.propsUpdateEvent -= OnUpdateUI;
    }

    void OnUpdateUI() {
        PropsAttribute att = Data.Self[Data.Self.CurrentChooseProps] as PropsAttribute;

        for(int i = 0; i < specs.Length; i ++) {
            specs[i].SetActive((specs[i].name == att.key));
        }

        icon.spriteName = att.iconName;
        icon.MakePixelPerfect();

        buy1PriceLabel.text = "" + att.buy1Price;
        buy5PriceLabel.text = "" + att.buy5Price;
        buy10PriceLabel.text = "" + att.buy10Price;
    }
}
