/*
 * Reached globally through self; NeedMoreMoney activates the prompt that the buy and upgrade
 * handlers open when money runs short.
 */
using UnityEngine;

public class MoreMoneyPanel : MonoBehaviour {
    public static MoreMoneyPanel self;

    public GameObject moreMoneyPanel;
    public GameObject moneyStorePanel;

    void Awake() {
        self = this;
    }

    public void Show() {

    }

    public void NeedMoreMoney() {
        moreMoneyPanel.SetActive(true);
    }
}
