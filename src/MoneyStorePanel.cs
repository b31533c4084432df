/*
 * Each handler adds a fixed amount, from 1000 up to 50000, to Data.Self.Money.
 */
using UnityEngine;

public class MoneyStorePanel : MonoBehaviour {

    public void OnBuyMoney01() {
        Data.Self.Money += 1000;
    }

    public void OnBuyMoney02() {
        Data.Self.Money += 5000;
    }

    public void OnBuyMoney03() {
        Data.Self.Money += 10000;
    }

    public void OnBuyMoney04() {
        Data.Self.Money += 50000;
    }

    public void OnBuyMoney05() {
        Data.Self.Money += 50000;
    }
}
