/*
 * One entry in the props list that shows how many of the item are owned. When centered it becomes
 * Data's chosen props item, and on enable it centers itself if it is already the chosen one.
 */
using UnityEngine;

public class PropsItem : MonoBehaviour {
    public string key;
    public UILabel countLabel;

    void OnEnable() {
        if (key == Data.Self.CurrentChooseProps) {
            GetComponent<CenterOnClick>().OnClick();
        }
        Data.propsUpdateEvent += OnUpdateUI;
        OnUpdateUI();
    }

    void OnDisable() {
        Data.propsUpdateEvent -= OnUpdateUI;
    }

    public void OnUpdateUI() {
        PropsAttribute att = Data.Self.GetConfig<PropsAttribute>(key);
        countLabel.text = "" + att.Count;
    }

    void OnCenterFinished() {
        Data.Self.CurrentChooseProps = key;
    }
}
