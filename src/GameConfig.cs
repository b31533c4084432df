/*
 * Holds the bullet purchase price and the daily reward money per login streak.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour {
	
	public int buyBulletPrice;
	public int[] dailyRewardMoney;
}
