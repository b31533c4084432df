/*
 * Switches between three exclusive views, map, gun and item, by activating one and deactivating
 * the other two. The map view is shown every time the page is enabled.
 */
using UnityEngine;

public class MapPage : MonoBehaviour {
    public GameObject mapView;
    public GameObject gunView;
    public GameObject itemView;

    void OnEnable() {
        ShowMapView();
    }

    public void ShowMapView() {
        mapView.SetActive(true);
        gunView.SetActive(false);
        itemView.SetActive(false);
    }

    public void ShowGunView() {
        mapView.SetActive(false);
        gunView.SetActive(true);
        itemView.SetActive(false);
    }

    public void ShowItemView() {
        mapView.SetActive(false);
        gunView.SetActive(false);
        itemView.SetActive(true);
    }
}
