/*
 * Represents one gun in a scrolling list and shows a lock overlay while the gun is locked. When
 * the item is centered, its gun becomes the chosen one, and it is also equipped if Data's CheckGun
 * accepts the key.
 */
using UnityEngine;

public class GunListItem : MonoBehaviour {
    public string key;
    public GameObject lockObject;

    void OnEnable() {
        // Sends itself OnClick on enable when it holds the equipped gun, so components handling
        // that message act on it as the list appears.
        if (key == Data.Self.CurrentGun) {
            SendMessage("OnClick");
        }
        Data.gunUpdateEvent += OnUpdate;
        OnUpdate();
    }

    void OnDisable() {
        Data.gunUpdateEvent -= OnUpdate;
    }

    void OnUpdate() {
        GunAttribute att = Data.Self[key] as GunAttribute;
        lockObject.SetActive(!att.Unlocked);
    }

    void OnCenterFinished() {
        if (Data.Self.CheckGun(key)) {
            Data.Self.CurrentGun = key;
        }
        Data.Self.CurrentChooseGun = key;
    }
}
