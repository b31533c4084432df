/*
 * Once per calendar day, shows the daily reward panel and tracks the login streak; OnReward pays
 * GameConfig's money for the streak length. A gap of exactly one day extends ContinuousDay, and
 * any other gap resets it to 1.
 */
using UnityEngine;
using System;

public class DailyRewardPanel : MonoBehaviour {
	
	public GameObject dailyPanel;
	
	void Start() {
		
		DateTime today = System.DateTime.Today;
		// LastPlayDay is written with ToShortDateString and read back with DateTime.Parse, both in
		// the current culture.
		DateTime playedDay = DateTime.Parse(Data.Self.LastPlayDay);
		
		if (today != playedDay) {
			Data.Self.LastPlayDay = today.ToShortDateString();
			if ((today - playedDay).Days == 1) {
				Data.Self.ContinuousDay ++;	
			}
			else {
				Data.Self.ContinuousDay = 1;
			}
			
			dailyPanel.SetActive(true);
		}
	}
	
	public void OnReward() {
		GameConfig config = Data.Self.GetConfig<GameConfig>("GameConfig");
		
		// The streak counts from 1 and is clamped to the table: with five entries, day 1 pays entry 0
		// and a streak of 8 pays entry 4.
		int continueDay = Mathf.Clamp(Data.Self.ContinuousDay - 1, 0, config.dailyRewardMoney.Length - 1);
		Data.Self.Money += config.dailyRewardMoney[continueDay];
		
		dailyPanel.SetActive(false);
	}
}
