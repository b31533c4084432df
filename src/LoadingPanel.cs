/*
 * Reached globally through self, it shows or hides the loading overlay used around scene loads.
 */
using UnityEngine;

public class LoadingPanel : MonoBehaviour {
    public static LoadingPanel self;

    public GameObject loadingPanel;

    void Awake() {
        self = this;
    }

    public void Show() {
        loadingPanel.SetActive(true);
    }

    public void Hide() {
        loadingPanel.SetActive(false);
    }
}
