/*
 * OnUpgrade is an empty handler; calling it changes nothing.
 */
using UnityEngine;

public class DamageUpgradePanel : MonoBehaviour {
	
	public void OnUpgrade() {
	}
}
