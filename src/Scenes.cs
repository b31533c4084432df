/*
 * The game's start: builds each scene the code loads out of the game's components, as the Unity
 * scenes would hold them. "boot" keeps the Data object with its configs and prefabs, "loading
 * scene" is the title, "main" the menus, and each mission key a mission. Buttons are wired as NGUI
 * wires them, with UIButtonClick and EventDelegates; the art is blank. Unset widget fields of a
 * component are filled with child objects named after them.
 */
using UnityEngine;
using System.Linq;
using System.Reflection;

/// <summary>
/// Builds each scene the game loads from code. Start sets Build as Application.buildScene and loads
/// "boot", so each later LoadLevel name reaches Build. Boot makes the Data object, with each config
/// as a child named by its key and the gun and in-game UI templates under an inactive "prefabs"
/// object. The title and the main menu share Menu, and any other name is looked up among the
/// mission config's keys and built as that mission. The helpers create named objects and wire
/// clicks as EventDelegates. Fill creates children for widget fields still null, so fields set by
/// hand must be set before it runs.
/// </summary>
public static class Scenes {
	
	/// <summary>
	/// The order matters: index i sets a gun's unlock price to 400 * i, so "pistol" is free, and
	/// gunPrefabs[0], the default CurrentGun, is the pistol.
	/// </summary>
	static readonly string[] gunKeys = { "pistol", "rifle", "minigun" };
	/// <summary>
	/// "medicine" is also the default of Data.CurrentChooseProps.
	/// </summary>
	static readonly string[] propsKeys = { "medicine", "grenade", "bullet time", "invincible", "furious shooting" };
	
	public static void Start() {
		// Set before the first load, so that "boot" is built by Build.
		Application.buildScene = Build;
		Application.LoadLevel("boot");
	}
	
	static void Build(string scene) {
		switch (scene) {
			case "boot":
				Boot();
				break;
			case "loading scene":
				// Button<T> returns its parent, so Menu gets the Title object, which has just had
				// a MainPanel added.
				Menu(Button<MainPanel>(Obj("Title", null), "TapOnStart", "TapOnStart"));
				break;
			case "main":
				Main();
				break;
			default:
				// Only Boot's keys "mission01" to "mission03" match, giving ids 0 to 2; First
				// throws on any other name. Data.Self must already exist from the boot scene.
				Mission(Data.Self.GetConfig<MissionAttribute>("mission").missions.First(m => m.missionKey == scene).id);
				break;
		}
	}
	
	#region HELPERS
	/// <summary>
	/// An object made with active false keeps its children out of the running scene.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.SetActive(active);
		return go;
	}
	
	static T Add<T>(GameObject go) where T : Component, new() {
		return go.AddComponent<T>();
	}
	
	/// <summary>
	/// The child's name is the key that Data's indexer looks up with FindChild.
	/// </summary>
	static T Config<T>(GameObject boot, string key) where T : Component, new() {
		return Add<T>(Obj(key, boot));
	}
	
	// Gives each unset GameObject or NGUI field of c a child named after the field, under parent.
	static T Fill<T>(T c, GameObject parent = null) where T : MonoBehaviour {
		foreach (FieldInfo f in typeof(T).GetFields()) {
			// A field counts as a widget when its type derives from MonoBehaviour and comes from
			// UILabel's assembly; a null UILabel field "levelLabel" becomes a child "levelLabel"
			// holding a new UILabel.
			bool widget = typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(UILabel).Assembly;
			// Only null fields are filled, so a field set earlier, such as
			// MoreMoneyPanel.moneyStorePanel, is kept.
			if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || widget)) {
				GameObject go = Obj(f.Name, parent ?? c.gameObject);
				// The cast to object lets both branches of the conditional share one type.
				f.SetValue(c, widget ? (object)go.AddComponent(f.FieldType) : go);
			}
		}
		return c;
	}
	
	static UILabel Label(GameObject parent, string name, string text) {
		UILabel label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}
	
	static GameObject Click(GameObject button, params EventDelegate[] handlers) {
		Add<UIButtonClick>(button).onClick.AddRange(handlers);
		return button;
	}
	
	// A button calling method on parent's T, which is added when parent has none.
	static GameObject Button<T>(GameObject parent, string name, string method) where T : MonoBehaviour, new() {
		// The ?? reuses a T already on parent, so the five OnBuyMoney buttons share one
		// MoneyStorePanel and the two failed-panel buttons share one MissionFailedPanel.
		Button(parent, name, On(parent.GetComponent<T>() ?? Add<T>(parent), method));
		return parent;
	}
	
	static GameObject Button(GameObject parent, string name, params EventDelegate[] handlers) {
		return Click(Obj(name, parent), handlers);
	}
	
	static EventDelegate On(MonoBehaviour target, string method) {
		return new EventDelegate(target, method);
	}
	
	static EventDelegate Switch(GameObject on, GameObject activate, GameObject deactivate) {
		// Each call adds a new ActiveSwitch, even when the object already has one.
		ActiveSwitch s = Add<ActiveSwitch>(on);
		if (activate != null) s.activate.Add(activate);
		if (deactivate != null) s.deactivate.Add(deactivate);
		return On(s, "Toggle");
	}
	
	// Plays a clip of length seconds when go is enabled, then sends message to receiver.
	static GameObject Played(GameObject go, float length, GameObject receiver, string message) {
		PlayAnimation play = Add<PlayAnimation>(go);
		play.ani = Add<Animation>(go);
		// The clip is named after the object, and the same name is used to set its length and for
		// the label added below.
		play.clipName = go.name;
		play.ani[go.name].length = length;
		play.receiver = receiver;
		play.message = message;
		play.playOnEnable = true;
		Label(go, go.name, go.name);
		return go;
	}
	
	static GameObject List(GameObject parent, string name) {
		GameObject list = Obj(name, parent);
		Add<UIPanel>(list).clipRange = new Vector4(0, 0, 300, 200);
		Add<UIDraggablePanel>(list);
		return list;
	}
	
	// An item of a list that centres it when clicked.
	static GameObject Item(GameObject list, string key, int index) {
		GameObject it = Obj(key, list);
		// Items sit 150 apart along x, so the third item, index 2, is at x 300.
		it.transform.localPosition = new Vector3(150 * index, 0, 0);
		Add<CenterOnClick>(it);
		return it;
	}
	
	static float[] Growth(float first, float step) {
		// Six values for levels 0 to 5: Growth(100, 20) gives 100, 120, 140, 160, 180, 200.
		return Enumerable.Range(0, 6).Select(i => first + step * i).ToArray();
	}
	#endregion HELPERS
	
	#region SCENES
	static void Boot() {
		GameObject boot = Obj("Boot", null);
		Add<LoadingScene>(boot);
		Data data = Add<Data>(boot);
		Add<AdMobController>(boot);
		// Inactive, so the templates made under it stay out of the scene until instantiated.
		GameObject prefabs = Obj("prefabs", boot, false);
		
		// Missions get ids 0 to 2 and keys "mission01" to "mission03".
		Config<MissionAttribute>(boot, "mission").missions = Enumerable.Range(0, 3)
			.Select(i => new Mission { id = i, missionKey = "mission0" + (i + 1) }).ToArray();
		PlayerAttribute player = Config<PlayerAttribute>(boot, "Player");
		player.hpOnLevel = Growth(100, 20);
		player.levelExps = Growth(100, 100);
		player.hurtClip = new AudioClip { name = "hurt" };
		player.deadClip = new AudioClip { name = "dead" };
		player.deadAnimationClip = new AnimationClip { name = "dead" };
		// The in-game UI is a template under the inactive prefabs object.
		player.gameUI = GameUI(prefabs);
		GameConfig config = Config<GameConfig>(boot, "GameConfig");
		config.buyBulletPrice = 50;
		config.dailyRewardMoney = new int[] { 100, 500, 800, 1000, 1500 };
		foreach (string key in propsKeys) {
			PropsAttribute props = Config<PropsAttribute>(boot, key);
			props.key = props.iconName = key;
			props.buy1Price = 100;
			props.buy5Price = 450;
			props.buy10Price = 800;
		}
		
		GameObject bullet = Obj("bullet", prefabs);
		Bullet b = Add<Bullet>(bullet);
		b.speed = 200;
		b.stayTime = 0.2f;
		data.gunPrefabs = new GameObject[gunKeys.Length];
		for (int i = 0; i < gunKeys.Length; i ++) {
			GunAttribute gun = Config<GunAttribute>(boot, gunKeys[i]);
			gun.gunKey = gun.iconName = gunKeys[i];
			// Prices 0, 400 and 800, so the pistol counts as unlocked without being bought.
			gun.unlockPrice = 400 * i;
			gun.headAttack = i;
			gun.upgradePrices = Growth(100, 100);
			// For the rifle, i = 1: damage runs 30 to 55, rate 5 to 10, and magazine 30, 36, up to
			// 60.
			gun.damageLevelGrowth = Growth(20 + 10 * i, 5);
			gun.rateLevelGrowth = Growth(3 + 2 * i, 1);
			gun.magazineLevelGrowth = Growth(12 + 18 * i, 6).Select(m => (int)m).ToArray();
			gun.reloadSpeedLevelGrowth = Growth(1, 0.2f);
			// Power is damage times rate at the same level; the pistol at level 0 has 20 * 3 = 60.
			gun.powerLevelGrowth = gun.damageLevelGrowth.Select((d, l) => d * gun.rateLevelGrowth[l]).ToArray();
			
			// The prefab is named by the gun key, which is what Data.GetGunPrefab matches.
			data.gunPrefabs[i] = Obj(gunKeys[i], prefabs);
			Add<GunControl>(data.gunPrefabs[i]).bulletPrefab = bullet;
			Fill(Add<Muzzle>(data.gunPrefabs[i]));
		}
	}
	
	// The title's and main menu's loading panel, exit dialog and language switch.
	static void Menu(GameObject root) {
		// Fill creates loadingPanel before the label is put into it; the panel is then hidden.
		LoadingPanel loading = Fill(Add<LoadingPanel>(root));
		Label(loading.loadingPanel, "loading", "Loading...");
		loading.loadingPanel.SetActive(false);
		ExitGamePanel exit = Fill(Add<ExitGamePanel>(root));
		Button(exit.exitPanel, "Back", On(exit, "Back"));
		Button(exit.exitPanel, "ConfirmExit", On(exit, "ConfirmExit"));
		exit.exitPanel.SetActive(false);
		
		Add<LanguageManager>(root);
		GameObject title = Obj("title", root);
		Add<LanguageController>(title);
		foreach (string language in System.Enum.GetNames(typeof(Language))) {
			Label(title, language, language);
			// One switch per Language name, with the name parsed back into its enum value.
			Add<LanguageSwitchButton>(Obj("switch " + language, root)).language = (Language)System.Enum.Parse(typeof(Language), language);
		}
	}
	
	static void Main() {
		GameObject root = Obj("Main", null);
		Menu(root);
		MapPanel map = Fill(Add<MapPanel>(root));
		Button(root, "ShowMapPanel", On(map, "ShowMapPanel"));
		Button(root, "ShowGunPanel", On(map, "ShowGunPanel"));
		Button(root, "ShowStorePanel", On(map, "ShowStorePanel"));
		MoreMoneyPanel more = Add<MoreMoneyPanel>(root);
		// Set before Fill, so the dialog's store link stays the map's storePanel instead of a new
		// child.
		more.moneyStorePanel = map.storePanel;
		Fill(more);
		Label(more.moreMoneyPanel, "needMoreMoney", "need more money");
		// OK opens the store, and its ActiveSwitch has only the dialog in its deactivate list.
		Button(more.moreMoneyPanel, "OK", On(map, "ShowStorePanel"), Switch(more.moreMoneyPanel, null, more.moreMoneyPanel));
		more.moreMoneyPanel.SetActive(false);
		DailyRewardPanel daily = Fill(Add<DailyRewardPanel>(root));
		Label(daily.dailyPanel, "dailyReward", "daily reward");
		Button(daily.dailyPanel, "OnReward", On(daily, "OnReward"));
		daily.dailyPanel.SetActive(false);
		
		// The map page: missions, the gun list and the item list.
		MapPage page = Fill(Add<MapPage>(map.mapPanel));
		Button(map.mapPanel, "ShowMapView", On(page, "ShowMapView"));
		Button(map.mapPanel, "ShowGunView", On(page, "ShowGunView"));
		Button(map.mapPanel, "ShowItemView", On(page, "ShowItemView"));
		GameObject levels = Obj("levels", page.mapView);
		GameObject[] selected = new GameObject[3];
		for (int i = 0; i < 3; i ++) {
			LevelItem item = Fill(Add<LevelItem>(Obj("level " + (i + 1), levels)));
			item.level = i;
			item.levelLabel.text = "" + (i + 1);
			// Levels sit 200 apart along x: 0, 200 and 400.
			item.transform.localPosition = new Vector3(200 * i, 0, 0);
			item.defalutColor = Color.white;
			selected[i] = Label(item.gameObject, "selected", "selected").gameObject;
			selected[i].SetActive(false);
			Click(item.gameObject, On(item, "SetCurrentLevel"));
		}
		// Runs after the first loop because each switch needs all three markers: it activates its
		// own level's marker and deactivates the other two.
		for (int i = 0; i < 3; i ++) {
			ActiveSwitch select = Add<ActiveSwitch>(selected[i].transform.parent.gameObject);
			select.activate.Add(selected[i]);
			select.deactivate.AddRange(selected.Where(other => other != selected[i]));
		}
		Button<StartCampaign>(page.mapView, "LoadCampaign", "LoadCampaign");
		
		GunPage gunPage = Fill(Add<GunPage>(page.gunView));
		GameObject gunList = List(page.gunView, "gunList");
		GameObject propsList = List(page.itemView, "propsList");
		for (int i = 0; i < gunKeys.Length; i ++) {
			GameObject it = Item(gunList, gunKeys[i], i);
			GunListItem gun = Add<GunListItem>(it);
			gun.key = gunKeys[i];
			gun.lockObject = Label(it, "lock", "locked").gameObject;
			// The message object is given the gun page's object, "SwitchGun" and the gun key.
			CenterFinishedMessage message = Add<CenterFinishedMessage>(it);
			message.target = gunPage.gameObject;
			message.functionName = "SwitchGun";
			message.message = gunKeys[i];
		}
		for (int i = 0; i < propsKeys.Length; i ++) {
			GameObject it = Item(propsList, propsKeys[i], i);
			PropsItem props = Add<PropsItem>(it);
			props.key = propsKeys[i];
			props.countLabel = Label(it, "count", "");
		}
		
		// The gun shop and the store.
		GunDetail detail = Fill(Add<GunDetail>(Obj("GunDetail", map.gunPanel)));
		Click(detail.buyButton, On(detail, "OnBuy"));
		Click(detail.upgradeButton, On(detail, "OnUpgrade"));
		Click(detail.readyButton, On(map, "ShowMapPanel"));
		UpgradePanel upgrade = Add<UpgradePanel>(Obj("UpgradePanel", map.gunPanel));
		// Icons are made one per gun key before Fill, with the next-level icons under a "next"
		// child.
		upgrade.curGunIcons = gunKeys.Select(key => Obj(key, upgrade.gameObject)).ToArray();
		upgrade.nextGunIcons = gunKeys.Select(key => Obj(key, Obj("next", upgrade.gameObject))).ToArray();
		Click(Fill(upgrade).upgradeButton, On(upgrade, "OnUpgrade"));
		
		PropsDetail propsDetail = Add<PropsDetail>(Obj("PropsDetail", map.storePanel));
		// The spec labels are set before Fill, so Fill only creates the remaining fields.
		propsDetail.specs = propsKeys.Select(key => Label(propsDetail.gameObject, key, key).gameObject).ToArray();
		Fill(propsDetail);
		foreach (string buy in new[] { "OnBuy1", "OnBuy5", "OnBuy10" }) {
			Button(propsDetail.gameObject, buy, On(propsDetail, buy));
		}
		GameObject store = Obj("MoneyStorePanel", map.storePanel);
		// Five buttons, OnBuyMoney01 to OnBuyMoney05, on one shared MoneyStorePanel.
		for (int i = 1; i <= 5; i ++) {
			Button<MoneyStorePanel>(store, "OnBuyMoney0" + i, "OnBuyMoney0" + i);
		}
	}
	
	// The in-game UI that Player.Awake instantiates: ready, HUD, pause, win, lose, complete, failed.
	static GameObject GameUI(GameObject prefabs) {
		GameObject ui = Obj("GameUI", prefabs);
		UIManager manager = Fill(Add<UIManager>(ui));
		Fill(Add<LoadingPanel>(ui));
		LevelUpPanel levelUp = Add<LevelUpPanel>(ui);
		// Created first so that Fill, given it as parent, puts the panel's other widgets under it
		// instead of under ui.
		levelUp.levelUpPanel = Obj("levelUpPanel", ui);
		Button(Fill(levelUp, levelUp.levelUpPanel).levelUpPanel, "Hide", On(levelUp, "Hide"));
		FPSCounter fps = Add<FPSCounter>(ui);
		
		// The ready panel's 1.5 second clip ends by sending OnMissionStart to the UI root.
		Played(manager.readyPanel, 1.5f, ui, "OnMissionStart");
		PlayPanel play = Add<PlayPanel>(manager.playPanel);
		// Both panels are set before Fill so it keeps them.
		play.winPanel = Played(Obj("win", ui), 2, ui, "MissionCompleteOver");
		play.losePanel = Played(Obj("lose", ui), 2, ui, "MissionFailedOver");
		Fill(play);
		fps.label = Label(play.gameObject, "fps", "");
		foreach (string power in new[] { "Heal", "Grenade", "BulletTime", "InvincibleMode", "FuriousMode" }) {
			Button(play.gameObject, power, On(play, power));
		}
		Click(play.reloadNormal, On(play, "Reload"));
		Click(play.reloadBuy, On(play, "Reload"));
		Played(play.waveWarning, 2, play.gameObject, "WaveWarningOver");
		// The flash's 0.5 second clip ends by sending Toggle to the flash itself, where the
		// ActiveSwitch added next has only the flash in its deactivate list.
		Played(play.headShootFlash, 0.5f, play.headShootFlash, "Toggle");
		Switch(play.headShootFlash, null, play.headShootFlash);
		play.headComboTween.tweenTarget = play.headComboLabel.gameObject;
		TweenScale pop = Add<TweenScale>(play.headComboLabel.gameObject);
		pop.from = Vector3.one * 1.5f;
		pop.duration = 0.2f;
		
		PausePanel pause = Fill(Add<PausePanel>(Obj("pause", ui)));
		pause.sensitiveSlider.onChange.Add(On(pause, "SetSensitive"));
		Button(manager.playPanel, "Pause", On(play, "Pause"), Switch(manager.playPanel, pause.gameObject, null));
		Button(pause.gameObject, "Resume", On(pause, "Resume"), Switch(pause.gameObject, null, pause.gameObject));
		Button(pause.gameObject, "Back", On(pause, "Back"));
		
		MissionCompletePanel complete = Add<MissionCompletePanel>(manager.completePanel);
		// Five labels, one for each rank S, A, B, C and D.
		complete.rankLabels = "SABCD".Select(rank => Label(complete.gameObject, "" + rank, "" + rank).gameObject).ToArray();
		Fill(complete);
		foreach (string button in new[] { "OnMain", "OnRetry", "OnNext" }) {
			Button(complete.gameObject, button, On(complete, button));
		}
		Label(manager.failPanel, "failed", "mission failed");
		Button<MissionFailedPanel>(manager.failPanel, "OnRetry", "OnRetry");
		Button<MissionFailedPanel>(manager.failPanel, "OnMain", "OnMain");
		return ui;
	}
	
	static void Mission(int index) {
		Add<Player>(Obj("Player", null));
		GameObject view = Obj("Camera", null);
		// The view sits 1.7 above the origin.
		view.transform.localPosition = new Vector3(0, 1.7f, 0);
		Add<CameraRotate>(view).ani = Add<Animation>(view);
		GrenadeControl grenades = Add<GrenadeControl>(view);
		grenades.force = 600;
		GameObject ground = Obj("ground", null);
		// With a radius of 1000 centred 1000 below the origin, the ground reaches up to y 0.
		ground.transform.localPosition = new Vector3(0, -1000, 0);
		Add<Collider>(ground).radius = 1000;
		
		GameObject prefabs = Obj("prefabs", null, false);
		GameObject zombie = Obj("zombie", prefabs);
		// Zombies use layer 8, the layer the grenade's mask 1 << 8 = 256 selects.
		zombie.layer = 8;
		Add<Collider>(zombie).radius = 0.6f;
		NavMeshAgent agent = Add<NavMeshAgent>(zombie);
		agent.speed = 2;
		agent.stoppingDistance = 0.5f;
		Add<AudioSource>(zombie);
		Add<PlayMakerFSM>(zombie).events = new[] { "ATTACK:ApplyDamage,AttackOver,Move", "DEAD:DeadOver,Disappear" };
		Zombie z = Add<Zombie>(zombie);
		z.attribute = new ZombieAttribute { maxHP = 100, damage = 10, attackSpeed = 1.5f, headDefence = 2 };
		z.attackDistance = 1;
		z.roarClip = new AudioClip { name = "roar", length = 1 };
		GameObject model = Obj("model", zombie);
		Add<Animation>(model);
		Add<Renderer>(model);
		// GunControl counts a hit on a collider named "head" as a head shot; this one sits 0.75
		// above the zombie's origin.
		GameObject head = Obj("head", zombie);
		head.transform.localPosition = new Vector3(0, 0.75f, 0);
		Add<Collider>(head).radius = 0.3f;
		
		GameObject grenade = Obj("grenade", prefabs);
		Add<Rigidbody>(grenade);
		Add<Collider>(grenade).radius = 0.1f;
		Grenade g = Add<Grenade>(grenade);
		g.fxPrefab = Obj("explosion", prefabs);
		g.explosiveRadius = 4;
		g.layer = 1 << 8;
		grenades.grenadePrefab = grenade;
		
		GameObject game = Obj("Game", null);
		Add<GameState>(game);
		GameControl control = Add<GameControl>(game);
		// The mission starts with 90 rounds in reserve, apart from the clip, which GameControl
		// fills from the gun's magazine.
		control.remainBullets = 90;
		control.wave = Add<Wave>(game);
		// Mission id i has i + 2 waves, one second apart: "mission01" has 2 waves and "mission03"
		// has 4.
		control.wave.waveItems = Enumerable.Range(0, index + 2).Select(i => new WaveItem {
			item = zombie, time = 1,
			entry = Obj("entry " + i, game).transform,
			destination = Obj("destination " + i, game).transform
		}).ToList();
		foreach (WaveItem item in control.wave.waveItems) {
			// All waves enter 20 ahead along z and walk to 2 ahead, in front of the camera.
			item.entry.localPosition = new Vector3(0, 1, 20);
			item.destination.localPosition = new Vector3(0, 1, 2);
		}
	}
	#endregion SCENES
}
