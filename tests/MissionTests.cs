// One test for each thing a player does in a mission, then the rules it rests on.
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : Play {
	
	// Kills each zombie with head shots as it comes, until the mission ends.
	static void WinMission() {
		ToMission();
		// Shoots only while zombies are active and otherwise steps one frame, so waves that have
		// not spawned yet are waited out. The 2.1-second wait after the state leaves run comes
		// before callers check the complete panel.
		while (GameState.currentState == eGameState.run) {
			if (Zombies().Length > 0) Shoot(); else Host.Frames(1);
		}
		Wait(2.1f);
	}
	
	/// <summary>
	/// LoadCampaign from a fresh main loads mission01 and shows the ad. At first none of the HUD
	/// shows. The ready panel appears after 1.1 seconds, and by 2.7 seconds the play panel is up
	/// and the state is run.
	/// </summary>
	[Fact]
	public void LevelStartShowsTheReadyPanelThenRunsTheHud() {
		ToMain();
		Click("LoadCampaign");
		Assert.Equal("mission01", Application.loadedLevelName);
		Assert.True(AdMobController.self.adShown);
		Assert.False(Shown("readyPanel") || Shown("playPanel"));
		Wait(1.1f);
		Assert.True(Shown("readyPanel"));
		Assert.Equal(eGameState.ready, GameState.currentState);
		Wait(1.6f);
		Assert.True(Shown("playPanel") && !Shown("GameUI/readyPanel"));
		Assert.Equal(eGameState.run, GameState.currentState);
	}
	
	[Fact]
	public void WavesWarnThenSpawnAtTheEntryWalkingToTheDestination() {
		ToMission(false);
		Wait(1.1f);
		Assert.True(Shown("waveWarning"));
		Assert.Equal("1", Text("currentWaveLabel"));
		Assert.Equal("2", Text("totalWaveLabel"));
		Assert.Empty(Zombies());
		Wait(2);
		Assert.False(Shown("waveWarning"));
		Zombie zombie = Assert.Single(Zombies());
		Assert.Equal("destination 0", zombie.destination.name);
		Assert.True(zombie.transform.position.z > 19);
		Wait(3.2f);
		Assert.Equal("2", Text("currentWaveLabel"));
		Assert.Equal(2, GameControl.self.ZombieCount);
	}
	
	[Fact]
	public void ZombiesRoarWalkTurnAttackAndTintWhenHit() {
		ToMission();
		Zombie zombie = Zombies()[0];
		// One frame after spawning, the zombie plays its roar, and a hit tints its material away
		// from white. Within a second it walks from beyond 19 to between 17 and 18.5 on z. After
		// nine more seconds it has turned toward negative z and hurt the player, lowering the
		// blood slider.
		Host.Frames(1);
		Assert.Equal("roar", zombie.audio.clip.name);
		Shoot();
		Assert.NotEqual(Color.white, zombie.GetComponentInChildren<Renderer>().material.color);
		Wait(1);
		Assert.InRange(zombie.transform.position.z, 17, 18.5f);
		Wait(9);
		Assert.True(zombie.transform.forward.z < 0);
		Assert.True(Player.self.HpRate < 1);
		Assert.True(GameObject.Find("bloodSlider").GetComponent<UISlider>().value < 1);
	}
	
	[Fact]
	public void FiringShootsHeadsKillsAndMisses() {
		ToMission();
		// One fire press fires one round. The magazine drops to 11, the head shot sets the combo
		// to 1, energy reads 0.25, and the bullet travels past z = 5. Half a second later both
		// flashes and the bullet are gone.
		Host.Run("fire on");
		Host.Run("fire off");
		Assert.True(Shown("muzzleFlash") && Shown("headShootFlash"));
		Assert.Equal("11", Text("bulletStateLabel"));
		Assert.Equal("1", Text("headComboLabel"));
		Assert.Equal(0.25f, Player.self.Energy);
		Bullet bullet = Engine.Active<Bullet>()[0];
		Assert.True(bullet.transform.position.z > 5);
		Wait(0.5f);
		Assert.False(Shown("muzzleFlash") || Shown("headShootFlash") || bullet.gameObject.activeSelf);
		// The second head shot kills the zombie. The third, with nothing in front, misses: it
		// resets the combo and leaves a hit rate of two hits in three shots.
		Shoot();
		Assert.Empty(Zombies());
		Assert.Equal(0, GameControl.self.ZombieCount);
		Shoot();
		Assert.Equal(0, Player.self.HeadCombo);
		Assert.Equal(2f / 3, Player.self.HitRate, 3);
	}
	
	[Fact]
	public void BodyAndHeadShotsDamageByTheGunAndTheHeadDefenceFloor() {
		ToMission();
		Zombie zombie = Zombies()[0];
		// Looking down 4 gives a body shot that leaves 80 hp, and looking back up gives a head
		// shot that takes 50 more. The minigun shot, called directly without a frame, takes 100
		// more and drives hp to -70. The count only drops after the frame-advancing Shoot.
		Host.Run("look 0 -4");
		Shoot();
		Assert.Equal(80, zombie.attribute.hp);
		Host.Run("look 0 4");
		Shoot();
		Assert.Equal(30, zombie.attribute.hp);
		GunControl.self.gunAttribute = Config<GunAttribute>("minigun");
		Muzzle.self.OnShoot();
		Assert.Equal(-70, zombie.attribute.hp);
		Shoot();
		Assert.Equal(0, GameControl.self.ZombieCount);
	}
	
	[Fact]
	public void ReloadFillsFromTheReserveOrBuysRounds() {
		ToMission(false);
		// Reloading from 2 fills the magazine to 12 and leaves 80 in reserve, so ten rounds came
		// from a reserve of 90. With an empty reserve the magazine simply keeps its 1.
		GameControl.self.currentBullets = 2;
		Click("reloadNormal");
		Wait(1.1f);
		Assert.Equal(12, GameControl.self.currentBullets);
		Assert.Equal(80, GameControl.self.remainBullets);
		GameControl.self.remainBullets = 0;
		GameControl.self.currentBullets = 1;
		Click("reloadNormal");
		Wait(1.1f);
		Assert.Equal(1, GameControl.self.currentBullets);
		GameControl.self.currentBullets = 0;
		// An empty magazine together with an empty reserve swaps reloadNormal for reloadBuy after
		// one frame.
		Host.Frames(1);
		Assert.True(Shown("reloadBuy") && !Shown("reloadNormal"));
		// At 49 money the purchase opens a dialog that closes itself within 3.1 seconds and adds
		// no rounds. At 50 it spends all 50, and the 100 rounds bought split into 12 loaded and 88
		// in reserve.
		Data.Self.Money = 49;
		Click("reloadBuy");
		Assert.True(Shown("moreMoneyDialog"));
		Assert.Equal(0, GameControl.self.remainBullets);
		Wait(3.1f);
		Assert.False(Shown("moreMoneyDialog"));
		Data.Self.Money = 50;
		Click("reloadBuy");
		Wait(1.1f);
		Assert.Equal(0, Data.Self.Money);
		Assert.Equal(12, GameControl.self.currentBullets);
		Assert.Equal(88, GameControl.self.remainBullets);
	}
	
	[Fact]
	public void ItemsHealAndThrowGrenadesFromStock() {
		// Stock is written to the saved counters before the mission loads. The one medicine
		// restores full health after a 30-point hit. Later clicks have no stock left, so health
		// stays at 0.7 after another 30, which also shows that 30 points is 30% of full health.
		Data.Self.SetInt("medicinecount", 1);
		Data.Self.SetInt("grenadecount", 1);
		ToMission();
		Assert.Equal("1", Text("medicineCountLabel"));
		Player.self.BeAttack(30);
		Click("Heal");
		Click("Heal");
		Assert.Equal(1, Player.self.HpRate);
		Player.self.BeAttack(30);
		Click("Heal");
		Assert.Equal(0.7f, Player.self.HpRate, 3);
		Wait(6.5f);
		// The zombies are captured before the throw so they can still be checked after dying. Two
		// clicks throw only one grenade from a stock of one. After it is gone the camera leaves
		// its 1.7 height. A second later the first zombie is dead, while another, captured or
		// spawned later, keeps 100 hp.
		Zombie[] zombies = Zombies();
		Click("Grenade");
		Click("Grenade");
		Assert.Single(Engine.Active<Grenade>());
		Assert.Equal(0, Config<PropsAttribute>("grenade").Count);
		while (Engine.Active<Grenade>().Length > 0) Host.Frames(1);
		Host.Frames(1);
		Assert.NotEqual(1.7f, CameraRotate.self.transform.position.y);
		Wait(1);
		Assert.True(zombies[0].attribute.hp <= 0);
		Assert.Equal(100, zombies.Length > 1 ? zombies[1].attribute.hp : Zombies()[0].attribute.hp);
	}
	
	[Fact]
	public void PowersSpendEnergyAndShowOnTheHud() {
		ToMission(false);
		// Energy 12 covers one bullet time, which costs 10 energy as the theory below shows, so
		// its slider reads 1.2. Invincible mode has no uses yet and fades its background to 0.12.
		Player.self.Energy = 12;
		Host.Frames(1);
		Assert.Equal("1", Text("bulletTimeCountLabel"));
		Assert.Equal("0", Text("invincibleCountLabel"));
		Assert.Equal(1.2f, GameObject.Find("bulletTimeSlider").GetComponent<UISprite>().fillAmount, 3);
		Assert.Equal(0.12f, GameObject.Find("invincibleBg").GetComponent<UISprite>().alpha);
		// Energy 60 pays for all three powers at once. Time slows to 0.3 and invincibility blocks
		// a 50-point hit. After 17 seconds both have ended, so the same hit then halves health.
		Player.self.Energy = 60;
		Click("BulletTime");
		Click("InvincibleMode");
		Click("FuriousMode");
		Assert.Equal(0, Player.self.Energy);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.InRange(GameObject.Find("invincibleCDSlider").GetComponent<UISprite>().fillAmount, 0.9f, 1);
		Player.self.BeAttack(50);
		Assert.Equal(1, Player.self.HpRate);
		Wait(17);
		Assert.Equal(1, Time.timeScale);
		Player.self.BeAttack(50);
		Assert.Equal(0.5f, Player.self.HpRate);
	}
	
	/// <summary>
	/// Energy is spent first when it covers the cost: 19 drops to 9 and the stock is kept. 5 is too
	/// little, so one stocked use is taken instead. With 5 energy and no stock nothing fires and
	/// time stays at 1.
	/// </summary>
	[Theory]
	[InlineData(19, 1, 9, 1, 0.3f)]
	[InlineData(5, 1, 5, 0, 0.3f)]
	[InlineData(5, 0, 5, 0, 1)]
	public void PowersTakeEnergyBeforeStock(float energy, int stock, float energyLeft, int stockLeft, float timeScale) {
		ToMission(false);
		Player.self.Energy = energy;
		Data.Self.SetInt("bullet timecount", stock);
		Click("BulletTime");
		Assert.Equal(energyLeft, Player.self.Energy);
		Assert.Equal(stockLeft, Config<PropsAttribute>("bullet time").Count);
		Assert.Equal(timeScale, Time.timeScale);
	}
	
	[Fact]
	public void ALethalHitPlaysDeathOnceAndFailsTheMission() {
		ToMission(false);
		// A 10-point hit shows bloodFx and plays the hurt sound. A lethal 200 plays the death
		// sound and camera animation and fails the mission. Clearing lastSound lets the final hit
		// prove that a dead player makes no further sound.
		Player.self.BeAttack(10);
		Host.Frames(1);
		Assert.True(Shown("bloodFx"));
		Assert.Equal("hurt", NGUITools.lastSound.name);
		Player.self.BeAttack(200);
		Assert.Equal("dead", NGUITools.lastSound.name);
		Assert.True(CameraRotate.self.ani.IsPlaying("dead"));
		Assert.Equal(eGameState.fail, GameState.currentState);
		Assert.True(Shown("lose") && !Shown("playPanel"));
		NGUITools.lastSound = null;
		Player.self.BeAttack(10);
		Assert.Null(NGUITools.lastSound);
	}
	
	[Fact]
	public void PauseStopsTimeSavesTheSensitivityAndReturnsToMain() {
		ToMission(false);
		// Pause freezes time. The slider changes sensitivity at once, and the value is found in
		// MoveSensitive after Resume. Back to main restores normal time and hides the ad shown at
		// mission start.
		Click("Pause");
		Assert.True(Shown("pause"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(eGameState.pause, GameState.currentState);
		Host.Run("slide sensitiveSlider 0.8");
		Assert.Equal(0.8f, CameraRotate.self.sensitive);
		Click("Resume");
		Assert.False(Shown("pause"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.8f, Data.Self.MoveSensitive);
		Click("Pause");
		Click("Back");
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AdMobController.self.adShown);
	}
	
	[Fact]
	public void MissionCompleteScoresSavesAndOpensTheNextMission() {
		// The first mission is won with head shots only: rank S, 200 money, a 100% hit rate and
		// 116 experience. The level and hp growth labels need a further second. 116 crosses level
		// 0's 100, leaving level 1 with 16, and the next mission is unlocked and highlighted
		// before OnNext loads mission02.
		WinMission();
		Assert.True(Shown("completePanel/S") && !Shown("completePanel/A"));
		Assert.Equal("200", Text("completePanel/moneyLabel"));
		Assert.Equal("100%", Text("hitRatePercentLabel"));
		Assert.Equal("116", Text("completePanel/expLabel"));
		Wait(1);
		Assert.Equal("20", Text("hpGrowthLabel"));
		Assert.Equal("01", Text("completePanel/levelLabel"));
		Assert.Equal(200, Data.Self.Money);
		Assert.Equal(1, Data.Self.PlayerLevel);
		Assert.Equal(16, Data.Self.Experience, 3);
		Assert.Equal("S", Data.Self.GetRankOfLevel(0));
		Assert.True(Config<MissionAttribute>("mission")[1].Unlocked);
		Assert.Equal(1, Data.Self.HighlightMission);
		Click("OnNext");
		Assert.Equal("mission02", Application.loadedLevelName);
		Assert.Equal(1, Data.Self.CurrentMission);
	}
	
	[Fact]
	public void TheLastMissionStaysHighlightedAndHasNoNext() {
		// CurrentMission 2 is the last mission, so the highlight stays on it and OnNext stays in
		// mission03. OnRetry resets the same scene to ready.
		Data.Self.CurrentMission = 2;
		WinMission();
		Assert.Equal(2, Data.Self.HighlightMission);
		Assert.Equal("S", Data.Self.GetRankOfLevel(2));
		Click("OnNext");
		Assert.Equal("mission03", Application.loadedLevelName);
		Click("OnRetry");
		Assert.Equal(eGameState.ready, GameState.currentState);
		Assert.Equal("mission03", Application.loadedLevelName);
	}
	
	[Theory]
	[InlineData(0, 0, 0, 50)]
	[InlineData(0, 60, 1, 10)]
	[InlineData(4, 460, 5, 10)]
	[InlineData(5, 70, 5, 120)]
	public void ExperienceCarriesOverUpToTheLastLevel(int level, float exp, int newLevel, float newExp) {
		// Completing right after the start adds 50 experience. From 0 it stays at level 0 with 50.
		// From 60 it reaches 110, giving level 1 with 10 over. From 460 at level 4 it reaches 510,
		// giving level 5 with 10 over. At level 5 nothing carries over, so 70 simply grows to 120.
		Data.Self.PlayerLevel = level;
		Data.Self.Experience = exp;
		ToMission(false);
		PlayPanel.self.MissionComplete();
		Assert.Equal(newLevel, Data.Self.PlayerLevel);
		Assert.Equal(newExp, Data.Self.Experience, 3);
		Wait(3.2f);
		Assert.Equal(newLevel == 5 ? "MAX" : "0" + newLevel, Text("completePanel/levelLabel"));
		Click("OnMain");
		Assert.Equal("main", Application.loadedLevelName);
	}
	
	[Theory]
	[InlineData(0, 0, 0, 0, "C", 110)]
	[InlineData(0, 4, 0, 0, "B", 130)]
	[InlineData(19, 1, 0, 0, "S", 200)]
	[InlineData(19, 0, 1, 5, "A", 160)]
	[InlineData(0, 0, 0, 20, "D", 100)]
	public void RankAndMoneyFollowHitsHeadShotsAndHealth(int heads, int bodies, int misses, float damage, string rank, int money) {
		// Counters are driven through the Player hooks rather than by shooting. No hits gives C
		// and 110; four body shots give B and 130. Nineteen head shots and one body shot give S
		// and 200. A miss and 5 damage instead give A and 160, and 20 damage alone gives D and
		// 100.
		ToMission(false);
		for (int i = 0; i < heads; i ++) Player.self.OnHeadShoot();
		for (int i = 0; i < bodies; i ++) Player.self.OnBodyShoot();
		for (int i = 0; i < misses; i ++) Player.self.OnMiss();
		Player.self.BeAttack(damage);
		Assert.Equal(rank, Player.self.Rank);
		Assert.Equal(money, Player.self.Money);
	}
	
	[Fact]
	public void MissionFailedOffersRetryAndMain() {
		// After death the fail panel needs 2.1 seconds. OnRetry returns to ready, and 2.6 seconds
		// later the retried mission can be lost again before OnMain.
		ToMission(false);
		Player.self.BeAttack(1000);
		Wait(2.1f);
		Assert.True(Shown("failPanel"));
		Click("OnRetry");
		Assert.Equal(eGameState.ready, GameState.currentState);
		Wait(2.6f);
		Player.self.BeAttack(1000);
		Wait(2.1f);
		Click("OnMain");
		Assert.Equal("main", Application.loadedLevelName);
	}
	
	[Fact]
	public void LookTurnsTheViewBySensitivity() {
		ToMission(false);
		// 0.174 is the sine of 10 degrees, so a 20-unit look at the starting sensitivity turns the
		// view 10 degrees. At sensitivity 1 the same look adds 20 more, and the sine of 30 degrees
		// is 0.5.
		Host.Run("look 20 0");
		Assert.Equal(0.174f, CameraRotate.self.transform.forward.x, 3);
		CameraRotate.self.sensitive = 1;
		Host.Run("look 20 0");
		Assert.Equal(0.5f, CameraRotate.self.transform.forward.x, 3);
	}
	
	[Fact]
	public void FpsCounterPublishesTheFrameRate() {
		ToMission(false);
		// After one second both the static fps string and the on-screen label read 30 fps.
		Wait(1);
		Assert.Equal("30 fps", FPSCounter.fps);
		Assert.Equal("30 fps", Text("fps"));
	}
}
