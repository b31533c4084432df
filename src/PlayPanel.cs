/*
 * Drives the in-game HUD: each frame it copies bullets, waves, health, energy, power cooldowns and
 * item counts from GameControl, Player, GameState and the saved item stocks into labels and
 * sprites. Its public methods are button handlers that spend money, items or energy and call into
 * GunControl, GrenadeControl, Player and GameState. Timed overlays such as the blood effect and
 * the not-enough-money dialog use countdown fields: a handler sets them and Update decrements
 * them. MissionComplete and MissionFailed swap this panel for the win or lose panel.
 */
using UnityEngine;

public class PlayPanel : MonoBehaviour {
	
	public static PlayPanel self;
	
	public GameObject completePanel; //关卡完成的面板
	public GameObject failedPanel; //关卡失败的面板
	public GameObject readyPanel; //关卡准备的面板
	
	public GameObject losePanel;
	public GameObject winPanel;
	
	public UILabel bulletStateLabel; //弹夹中的子弹
	public UILabel totalBulletLabel; //剩余子弹
	public UILabel currentWaveLabel; //当前怪物波次
	public UILabel totalWaveLabel; //总计怪物波次
	public GameObject waveWarning; //波次警告
	
	public GameObject headShootFlash;
	public UILabel headComboLabel;
	
	public UISlider bloodSlider;
	
	public UISprite bulletTimeBg;
	public UISprite invincibleBg;
	public UISprite furiousBg;
	public UISprite bulletTimeSlider;
	public UISprite invincibleSlider;
	public UISprite furiousSlider;
	public UISprite bulletTimeCDSlider;
	public UISprite invincibleCDSlider;
	public UISprite furiousCDSlider;

	public UILabel medicineCountLabel;
	public UILabel grenadeCountLabel;
	public UILabel bulletTimeCountLabel;
	public UILabel invincibleCountLabel;
	public UILabel furiousCountLabel;
	
	//血液アニメーション
	public GameObject bloodFx;
	public float bloodFxLastTime = 2f;
	private float bloodFxTime;
	
	public GameObject reloadNormal;
	public GameObject reloadBuy;
	public UILabel buyBulletPriceLabel;
	
	public GameObject moreMoneyDialog;
	private float moreMoneyShowTime;
	
	private PropsAttribute medicineAtt;
	private PropsAttribute grenadeAtt;
	private PropsAttribute bulletTimeAtt;
	private PropsAttribute invincibleAtt;
	private PropsAttribute furiousAtt;
	
	public UIPlayTween headComboTween;
	
	#region UNITY_CALLBACKS
	void Awake () {
		self = this;

		waveWarning.SetActive(false);
		headShootFlash.SetActive(false);
		bloodFx.SetActive(false);
		reloadBuy.SetActive(false);
		reloadNormal.SetActive(true);
		moreMoneyDialog.SetActive(false);
		// Starting below zero keeps the dialog hidden until Reload sets it to three seconds.
		moreMoneyShowTime =-1;
		
		// Each item attribute is looked up once. Its Count reads through to saved data on every
		// access.
		medicineAtt = Data.Self["medicine"] as PropsAttribute;
		grenadeAtt = Data.Self["grenade"] as PropsAttribute;
		bulletTimeAtt = Data.Self["bullet time"] as PropsAttribute;
		invincibleAtt = Data.Self["invincible"] as PropsAttribute;
		furiousAtt = Data.Self["furious shooting"] as PropsAttribute;
		
		GameConfig config = Data.Self.GetConfig<GameConfig>("GameConfig");
		buyBulletPriceLabel.text = "" + config.buyBulletPrice;
	}
	
	void Update () {
		bulletStateLabel.text = "" + GameControl.self.currentBullets;
		totalBulletLabel.text = "" + GameControl.self.remainBullets;
		
		currentWaveLabel.text = "" + GameControl.self.currentWaveIndex;
		totalWaveLabel.text = "" + GameControl.self.totalWaveCount;
		
		bloodSlider.value = Player.self.HpRate;
		// The three bars get the same energy pool offset by 0, 10 and 20, each with 10 as the
		// second argument, matching the 10, 20 and 30 costs below.
		bulletTimeSlider.FillSprite(Player.self.Energy, 10f);
		invincibleSlider.FillSprite(Player.self.Energy - 10 , 10f);
		furiousSlider.FillSprite(Player.self.Energy - 20, 10f);
		
		bulletTimeCDSlider.fillAmount = GameState.self.BulletTimeCD;
		invincibleCDSlider.fillAmount = GameState.self.InvincibleTimeCD;
		furiousCDSlider.fillAmount = GameState.self.FuriousShootingCD;

		medicineCountLabel.text = "" + medicineAtt.Count;
		grenadeCountLabel.text = "" + grenadeAtt.Count;
		// A power shows 1 when its stock count plus energy reaches its threshold. E.g. no stock
		// and 12 energy shows bullet time but not invincibility.
		bulletTimeCountLabel.text = "" + ((bulletTimeAtt.Count + Player.self.Energy) >= 10 ? 1 : 0);
		invincibleCountLabel.text = "" + ((invincibleAtt.Count + Player.self.Energy) >= 20 ? 1 : 0);
		furiousCountLabel.text = "" + ((furiousAtt.Count + Player.self.Energy) >= 30 ? 1 : 0);
		
		// Powers that fail the same test are dimmed to 0.12 alpha.
		bulletTimeBg.alpha = (bulletTimeAtt.Count + Player.self.Energy) >= 10 ? 1 : 0.12f;
		invincibleBg.alpha = (invincibleAtt.Count+ Player.self.Energy) >= 20  ? 1 : 0.12f;
		furiousBg.alpha = (furiousAtt.Count+ Player.self.Energy) >= 30  ? 1 : 0.12f;
		
		// The buy button replaces the normal reload only when both the clip and the reserve are
		// empty.
		if (GameControl.self.remainBullets <= 0 && GameControl.self.currentBullets <= 0) {
			reloadBuy.SetActive(true);
			reloadNormal.SetActive(false);
		}
		else {
			reloadBuy.SetActive(false);
			reloadNormal.SetActive(true);
		}
		
		moreMoneyShowTime -= Time.deltaTime;
		moreMoneyDialog.SetActive(moreMoneyShowTime >0);
		
		// bloodFxTime keeps falling below zero between hits. Hurt resets it to bloodFxLastTime,
		// two seconds by default.
		bloodFxTime -= Time.deltaTime;
		bloodFx.SetActive(bloodFxTime > 0);
	}
	#endregion UNITY_CALLBACKS
	//---------------
	#region PUBLIC_METHODS
	public void Reload() {
		// With reserve rounds left this is a plain reload. With an empty reserve but bullets still
		// in the clip, nothing happens.
		if (GameControl.self.remainBullets > 0) {
			GunControl.self.Reload();
		}
		else {
			if (GameControl.self.currentBullets <= 0) {
				GameConfig config = Data.Self.GetConfig<GameConfig>("GameConfig");
				int price = config.buyBulletPrice;
				if (Data.Self.Money >= price) {
					Data.Self.Money -= price;
					// A purchase adds 100 reserve rounds and reloads at once.
					GameControl.self.remainBullets += 100;
					GunControl.self.Reload();
				}
				else {
					// Without enough money nothing is spent, and the dialog shows for three
					// seconds through the Update countdown.
					moreMoneyShowTime = 3f;
				}
			}
		}
	}
	
	public void Heal() {
		// One medicine restores full health; with no medicine nothing happens.
		if(medicineAtt.Count>0)
		{
			medicineAtt.Count--;
			Player.self.Heal();
		}
		
	}
	
	public void Grenade() {
		if(grenadeAtt.Count>0)
		{
			grenadeAtt.Count--;
			GrenadeControl.self.UseGrenade();
		}
	}
	
	public void BulletTime() {
		
		// Energy is spent before stock: with 10 or more energy, the item count is untouched.
		if (Player.self.Energy >= 10) {
			Player.self.Energy -= 10;
			GameState.self.EnterBulletTime();
		}
		else if(bulletTimeAtt.Count>0)
		{
			bulletTimeAtt.Count--;
			GameState.self.EnterBulletTime();
		}
		
	}
	
	public void InvincibleMode() {
		
		// Same rule as bullet time, at 20 energy.
		if (Player.self.Energy >= 20) {
			Player.self.Energy -= 20;
			GameState.self.EnterInvincibleMode();
		}
		else if(invincibleAtt.Count >0)
		{
			invincibleAtt.Count--;
			GameState.self.EnterInvincibleMode();
		}
	}
	
	public void FuriousMode() {
		
		// Same rule again, at 30 energy.
		if (Player.self.Energy >= 30) {
			Player.self.Energy -= 30;
			GameState.self.EnterFuriousMode();
		}
		else if(furiousAtt.Count>0)
		{
			furiousAtt.Count--;
			GameState.self.EnterFuriousMode();
		}
	}
	
	public void HeadShoot(int count) {
		headComboLabel.text = "" + count;
		headShootFlash.SetActive(true);
		headComboTween.Play(true);
	}
	
	public void Hurt() {
		bloodFxTime = bloodFxLastTime;
	}
	
	public void ShowWaveWarning() {
		// The flag stays set until WaveWarningOver clears it.
		GameControl.self.waveWarning = true;
		waveWarning.SetActive(true);
	}
	
	void WaveWarningOver() {
		GameControl.self.waveWarning = false;
		waveWarning.SetActive(false);
	}

	public void MissionComplete() {
		// The HUD is hidden before GameState is told. Player.BeAttack calls MissionFailed only on
		// the first lethal hit.
		gameObject.SetActive(false);
		winPanel.SetActive(true);
		
		GameState.self.MissionComplete();
	}
	
	public void MissionFailed() {
		gameObject.SetActive(false);
		losePanel.SetActive(true);
		
		GameState.self.MissionFailed();
		
	}
	
	public void Pause() {
		GameState.self.Pause();
	}
	#endregion PUBLIC_METHODS
	//------------------
	#region EVENT_HANDLER
	#endregion EVENT_HANDLER
}
