/*
 * Survives scene loads, starts loading "loading scene" asynchronously and initialises the ad
 * services.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour {
	
	void Awake() {
		
		DontDestroyOnLoad(gameObject);
		
		Application.LoadLevelAsync("loading scene");
		
		LeadboltAndroid.showAd();
		
		ChartboostController.init();
		ChartboostController.cache();
	}
}
