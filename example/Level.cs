// The host's part: builds a level as its Unity scene holds it, then plays it from typed lines.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AIBehavior;
using AIBehaviorExamples;
using DarkTonic.CoreGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level {
	public gameManager manager;

	public static Level Load (string sceneName) {
		// Reset clears all objects, routines and the clock, and LoadScene then sets loading, so
		// nothing added below gets Awake or OnEnable until the Frame call just before the return.
		Engine.Reset();
		SceneManager.LoadScene(sceneName);
		gameManager gm = new GameObject("GameManager").AddComponent<gameManager>();
		// Each clip, widget, popup and window that gameManager names: an object named after its field.
		foreach (FieldInfo f in typeof(gameManager).GetFields()) {
			// Each field gets its own object named after the field, and typed lines reach it by
			// that name; UIGameTime is skipped here because it is set below on the main time
			// label's object.
			if (f.FieldType == typeof(AudioClip)) f.SetValue(gm, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(GameObject)) f.SetValue(gm, new GameObject(f.Name));
			else if (f.FieldType.IsSubclassOf(typeof(Component)) && f.FieldType != typeof(UIGameTime)) f.SetValue(gm, new GameObject(f.Name).AddComponent(f.FieldType));
		}
		foreach (GameObject popup in new[] { gm.CenterPopupStart, gm.CenterPopupBonusTime, gm.CenterPopupCombo, gm.CenterPopupGameOver, gm.CenterPopupLevelUp, gm.CenterPopupMissionClear, gm.CenterPopupPerfect })
			popup.AddComponent<TweenPosition>();
		foreach (GameObject window in new[] { gm.WindowLevelCompleted, gm.WindowLevelFailed }) {
			// Windows start invisible: playing their tweens forward fades alpha from 0 to 1 and
			// grows scale from zero to one.
			window.AddComponent<UIPanel>().alpha = 0;
			window.AddComponent<TweenAlpha>();
			window.AddComponent<TweenScale>().from = Vector3.zero;
		}
		foreach (UIPanel hidden in new[] { gm.fadePanel, gm.quitPanel, gm.loadingPanel, gm.centerLoadingPanel }) hidden.alpha = 0;
		gm.fadePanel.gameObject.AddComponent<TweenAlpha>();
		gm.crosshair.AddComponent<UISprite>();
		gm.hudTextPrefab.AddComponent<HUDText>();
		Engine.objects.Remove(gm.hudTextPrefab);
		gm.odometer.gameObject.AddComponent<UILabel>();
		gm.myGameTime = gm.gameTimeLabelMain.gameObject.AddComponent<UIGameTime>();
		gm.touchLook.gameObject.AddComponent<BoxCollider>();
		gm.topMessageBigBoss.SetActive(false);
		// Mask 1 picks layer 0 alone, which every object built here is on except the UI camera.
		gm.rayMask = 1;
		// With its collider off, a typed click on this button prints nothing there.
		Button(gm.throwBombButton, gm.explodeBomb).enabled = false;
		gm.throwBombButton.AddComponent<TweenPosition>();
		Button(gm.extraLifeButton, gm.giveExtraLife);
		Button(gm.extraAmmoButton, gm.giveExtraAmmo);
		// GameObject.Find skips inactive objects, so these buttons can be clicked only after they
		// are activated, as a spawn line does.
		gm.extraLifeButton.SetActive(false);
		gm.extraAmmoButton.SetActive(false);
		gm.musicOnOffButton.gameObject.AddComponent<BoxCollider>();
		EventDelegate.Set(gm.musicOnOffButton.onChange, gm.musicOnOff);
		Button(new GameObject("exitButton"), gm.activateExitMenu);
		Button(new GameObject("stayButton"), gm.deActivateExitMenu);
		Button(new GameObject("quitButton"), gm.activateLoadingPanel);
		Button(new GameObject("lookFasterButton"), gm.increaseJoystickSensitivity);
		Button(new GameObject("lookSlowerButton"), gm.decreaseJoystickSensitivity);
		new GameObject("HUDRoot").AddComponent<HUDRoot>();
		// The UI camera sees only layer 24 and the player's eye sees everything else; its audio
		// source and listener are off, unlike the player's listener.
		GameObject ui = new GameObject("UICamera") { layer = 24 };
		ui.AddComponent<Camera>().cullingMask = 1 << 24;
		ui.AddComponent<AudioSource>().enabled = false;
		ui.AddComponent<AudioListener>().enabled = false;

		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<vp_FPController>();
		player.AddComponent<vp_FPPlayerEventHandler>();
		vp_PlayerInventory inventory = player.AddComponent<vp_PlayerInventory>();
		foreach (string weapon in new[] { "Pistol", "Revolver", "Machinegun", "SMG", "Shotgun" })
			inventory.m_ItemCapInstances.Add(new vp_Inventory.ItemCap { Type = new vp_ItemType { name = weapon } });
		foreach (string unit in new[] { "Bullet", "MachinegunBullet", "ShotgunShell" })
			inventory.InternalUnitBanks.Add(new vp_UnitBankInstance { UnitType = new vp_UnitType { name = unit } });
		player.AddComponent<AudioListener>();
		GameObject eye = Child(player, "PlayerCamera", new Vector3(0, 1.5f, 0));
		eye.AddComponent<Camera>().cullingMask = ~(1 << 24);
		eye.AddComponent<vp_FPCamera>();

		GameObject settings = new GameObject("LevelSettings");
		LevelSettings levelSettings = settings.AddComponent<LevelSettings>();
		// Five ten-second waves. The Frame call at the end starts wave 0; at 30 frames a second,
		// wait 10 then runs 300 frames, the elapsed time reaches 10 on the last of them and wave 1
		// starts, and the fifth wave's end wins the level.
		for (int i = 0; i < 5; i++) levelSettings.waves.Add(new LevelWave { waveName = "Wave " + (i + 1), sequencedWaveNumber = i, seconds = 10 });
		levelSettings.listener = settings.AddComponent<levelSettingsListener>();
		// Its Awake, in the final Frame, stores the scene name, and Show reads the saved stars
		// under that name.
		settings.AddComponent<levelManager>();

		GameObject headShotFx = Prefab("HeadShotFx"), deSpawnFx = Prefab("DeSpawnFx");
		// Dwarfs stand at x = 3i - 6, which gives -3, 0 and 3 for i = 1 to 3.
		for (int i = 1; i <= 3; i++)
			Enemy("Dwarf" + i, new Vector3(3 * i - 6, 0, 10), 2, headShotFx, "Idle", "Seek", "Attack", "Got Hit", "Dead")
				.AddComponent<dwarfsDeadTrigger>().deSpawnFxs = new[] { deSpawnFx };
		GameObject boss = Enemy("BigBoss", new Vector3(4, 4, 30), 20, headShotFx, "Idle", "Idle2", "Idle3", "Seek", "Attack", "Got Hit", "Dead");
		boss.AddComponent<TweenPosition>();
		boss.AddComponent<biggBossDeadTrigger>().deSpawnFxs = new[] { deSpawnFx };
		bigBossAttack attack = boss.AddComponent<bigBossAttack>();
		attack.projectilePrefab = Prefab("Projectile");
		attack.projectilePrefab.AddComponent<ExampleProjectile>();
		attack.launchPointWeapon = Child(boss, "LaunchPoint", new Vector3(0, 2, -1)).transform;

		GameObject animal = new GameObject("Animal") { tag = "Animal" };
		animal.transform.position = new Vector3(-8, 0, 15);
		// Built with AI but not with Enemy, so the animal has no head, navigation agent, tweens or
		// despawner.
		AI(animal, 1, "Idle", "Seek", "Got Hit", "Dead");
		animal.AddComponent<CapsuleCollider>();
		animalDamageHandler handler = animal.AddComponent<animalDamageHandler>();
		handler.animalHealthSlider = new GameObject("animalHealthSlider").AddComponent<UISlider>();
		handler.animalHealthSlider.value = 1;
		handler.animalHealthLabel = new GameObject("animalHealthLabel").AddComponent<UILabel>();

		googlePlayServices play = new GameObject("googlePlayServices").AddComponent<googlePlayServices>();
		Button(new GameObject("leaderboardButton"), play.showLeaderBoard);
		Button(new GameObject("achievementsButton"), play.showAchievementsUI);
		// Ends loading: active root objects and their active children get Awake and OnEnable, then
		// enabled behaviours get Start, FixedUpdate and Update.
		Engine.Frame();
		return new Level { manager = gm };
	}

	static BoxCollider Button (GameObject g, EventDelegate.Callback click) {
		// Set replaces any earlier handler; the box collider lets a typed click pass the check in
		// Do, and it is returned so a caller can disable it.
		EventDelegate.Set(g.AddComponent<UIButton>().onClick, click);
		return g.AddComponent<BoxCollider>();
	}
	static GameObject Child (GameObject parent, string name, Vector3 offset) {
		GameObject child = new GameObject(name);
		// Parenting first makes the world position set next equal the parent's position plus the
		// offset.
		child.transform.SetParent(parent.transform);
		child.transform.position = parent.transform.position + offset;
		return child;
	}
	// An asset, not an object of the scene: only its clones are.
	static GameObject Prefab (string name) {
		GameObject g = new GameObject(name);
		// Outside Engine.objects it is missed by Find, by Frame and by Show; Instantiate adds each
		// clone back to the list.
		Engine.objects.Remove(g);
		return g;
	}
	static AIBehaviors AI (GameObject g, float health, params string[] states) {
		AIBehaviors ai = g.AddComponent<AIBehaviors>();
		ai.health = health;
		foreach (string state in states) ai.states.Add(new BaseState { name = state });
		return ai;
	}
	static GameObject Enemy (string name, Vector3 at, float health, GameObject headShotFx, params string[] states) {
		GameObject g = new GameObject(name) { tag = "Enemy" };
		g.transform.position = at;
		AIBehaviors ai = AI(g, health, states);
		// The body has collider radius 1 and the head has 0.3, 1.5 above it; both Hit_By_UFPS
		// components point at the one AIBehaviors.
		g.AddComponent<CapsuleCollider>().radius = 1;
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<TweenScale>().to = Vector3.zero;
		g.AddComponent<TimedDespawner>();
		g.AddComponent<Hit_By_UFPS>().ai = ai;
		GameObject head = Child(g, "Head", new Vector3(0, 1.5f, 0));
		head.tag = "Head";
		head.AddComponent<SphereCollider>().radius = 0.3f;
		Hit_By_UFPS hit = head.AddComponent<Hit_By_UFPS>();
		hit.ai = ai;
		hit.headShotDisabledFx = headShotFx;
		return g;
	}

	// One typed line: wait, shoot, click, drag, post, state, attack, spawn or show.
	public void Do (string line) {
		// Extra spaces are dropped; each verb reads its arguments by position, so a line that is
		// short of them throws.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// Seconds times the frame rate, rounded: at 30 fps, wait 0.5 runs 15 frames and wait 0.01
		// runs none.
		if (w[0] == "wait") { Engine.Run(Number(w[1])); return; }
		if (w[0] == "post") { NotificationCenter.DefaultCenter.PostNotification(null, w[1]); return; }
		if (w[0] == "show") { Show(); return; }
		// spawn searches every object, inactive ones too; Find skips inactive objects but also
		// takes a parent/child name such as Dwarf1/Head.
		GameObject g = w[0] == "spawn" ? Engine.objects.FirstOrDefault(o => o.name == w[1]) : GameObject.Find(w[1]);
		// A bullet or a tap meets only an object whose collider is on.
		if (g == null || (w[0] == "shoot" || w[0] == "click") && !g.GetComponents<Collider>().Any(c => c.enabled)) {
			Console.WriteLine("nothing there: " + w[1]);
			return;
		}
		switch (w[0]) {
			// The damage is sent as a float, so a Damage method whose one parameter accepts a
			// float gets it, and otherwise a parameterless Damage runs.
			case "shoot": g.SendMessage("Damage", Number(w[2])); break;
			case "click": g.SendMessage("OnClick"); break;
			case "drag": g.GetComponent<UISlider>().value = Number(w[2]); break;
			// State names may hold spaces: state Dwarf1 Got Hit asks for Got Hit.
			case "state": g.GetComponent<AIBehaviors>().ChangeActiveStateByName(string.Join(" ", w.Skip(2))); break;
			case "attack": g.SendMessage("RangedAttack", new AttackData { target = GameObject.Find(w[2])?.transform, damage = Number(w[3]) }); break;
			case "spawn": g.SetActive(true); break;
			default: Console.WriteLine("unknown line: " + line); break;
		}
	}
	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// What the screen shows, then what is saved.
	void Show () {
		// Objects with AIBehaviors are listed even when inactive, so a despawned enemy stays in
		// the output.
		foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy || o.GetComponent<AIBehaviors>() != null))
			foreach (Component c in g.GetComponents<Component>()) {
				// The first match wins, so a UISlider shows as a bar; a CenterPopup's
				// TweenPosition reads shown once its factor has left 0.
				string shown = c is UILabel l ? "\"" + l.text + "\""
					: c is UIProgressBar b ? "bar " + b.value.ToString("0.00")
					: c is UIPanel p ? "alpha " + p.alpha
					: c is TweenPosition t && g.name.StartsWith("CenterPopup") ? (t.tweenFactor > 0 ? "shown" : "hidden")
					: c is UISprite s ? "colour " + s.color
					: c is AIBehaviors ai ? ai.currentState?.name + ", health " + ai.health + (g.activeInHierarchy ? "" : ", despawned")
					: c is vp_FPPlayerEventHandler h ? "health " + h.Health.Get() : null;
				if (shown != null) Console.WriteLine("  " + g.name + ": " + shown);
			}
		// A key that was never saved reads as 0.
		Console.WriteLine("  saved: score " + PlayerPrefs.GetInt("score") + ", stars " + PlayerPrefs.GetInt(levelManager.levelNamePointer) + ", look speed " + PlayerPrefs.GetFloat("joystick"));
	}
}
