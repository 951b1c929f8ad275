/*
 * Plays scripted levels end to end and checks what the game manager, AI, world variables,
 * PlayerPrefs and printed messages show afterwards. Each test loads a scene with Play, feeds it
 * text commands with Do, and reads the resulting state through gm and the small lookup helpers.
 * Console output is captured so the messages a level prints can be asserted. Parallel runs are
 * switched off because the engine, PlayerPrefs and the console writer are shared by every test.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AIBehavior;
using AIBehaviorExamples;
using DarkTonic.CoreGameKit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a level built by Level.Load, as the example does; the engine is static.
public class LevelTests {
	/// <summary>
	/// Replaced by each Play call, so gm always reads the manager of the most recently loaded
	/// scene.
	/// </summary>
	Level level;
	/// <summary>
	/// Receives everything the level writes to the console; Do empties it first, so each returned
	/// string covers only its own commands.
	/// </summary>
	StringWriter output = new StringWriter();
	gameManager gm { get { return level.manager; } }

	/// <summary>
	/// xUnit builds a new instance per test, so every test starts with no stored PlayerPrefs keys.
	/// Keys set later in a test survive its second Play, because only this constructor clears them.
	/// </summary>
	public LevelTests () {
		PlayerPrefs.DeleteAll();
		System.Console.SetOut(output);
	}
	/// <summary>
	/// Text printed while Level.Load runs is dropped, because Do clears the buffer before it runs
	/// the lines.
	/// </summary>
	string Play (string scene, params string[] lines) {
		level = Level.Load(scene);
		return Do(lines);
	}
	/// <summary>
	/// Lines run in the given order, and waits advance time before the next command runs.
	/// </summary>
	string Do (params string[] lines) {
		output.GetStringBuilder().Clear();
		foreach (string line in lines) level.Do(line);
		return output.ToString();
	}
	static T Get<T> (string name) { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Searches Engine.objects rather than using GameObject.Find; First throws when no object has
	/// the name.
	/// </summary>
	static AIBehaviors AI (string name) { return Engine.objects.First(o => o.name == name).GetComponent<AIBehaviors>(); }
	static int Var (string name) { return WorldVariableTracker.GetWorldVariable(name).CurrentIntValue; }
	/// <summary>
	/// Escaping makes characters such as "$" or "." match literally; Regex.Matches counts
	/// occurrences that do not overlap.
	/// </summary>
	static int Count (string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	[Fact]
	public void LevelStartSetsLanguageLookSpeedSpawnCountsAndHudText () {
		// The culture is restored in finally, so the second Play and later tests run under en-US
		// even if loading throws.
		CultureInfo.CurrentUICulture = new CultureInfo("tr-TR");
		try { Play("level1"); } finally { CultureInfo.CurrentUICulture = new CultureInfo("en-US"); }
		Assert.Equal("Turkish", Localization.language);
		// The expected sensitivity is the stored joystick value times 3 on x and 2 on y. With no
		// key it is 0.2, giving (0.6, 0.4); with 0.5 stored it is (1.5, 1.0).
		Assert.Equal(new Vector2(0.2f * 3, 0.2f * 2), gm.touchLook.RotationSensitivity);
		Assert.Equal(1, Var("EnemySpawnMinCount"));
		Assert.Equal(2, Var("EnemySpawnMaxCount"));
		Assert.Contains("floating text: +20 $", Do("post EnemyNormalShot"));
		PlayerPrefs.SetFloat("joystick", 0.5f);
		Play("level1");
		Assert.Equal("English", Localization.language);
		Assert.Equal(0.5f, gm.joystick.value);
		Assert.Equal(new Vector2(0.5f * 3, 0.5f * 2), gm.touchLook.RotationSensitivity);
	}

	[Fact]
	public void PurchaseKeysUnlockButtonsAndWeaponsOnlyWhenSet () {
		Play("level1");
		// With no purchase keys, both buttons are hidden and the inventory is empty.
		Assert.False(gm.extraLifeButton.activeSelf || gm.extraAmmoButton.activeSelf);
		Assert.Empty(GameObject.Find("Player").GetComponent<vp_PlayerInventory>().ItemInstances);
		foreach (string key in new[] { "ExtraLife", "ExtraAmmo", "Revolver", "Shotgun" }) PlayerPrefs.SetInt(key, 1);
		Play("level1");
		Assert.True(gm.extraLifeButton.activeSelf && gm.extraAmmoButton.activeSelf);
		// Assert.Equal on sequences compares order, so Revolver must come before Shotgun.
		Assert.Equal(new[] { "Revolver", "Shotgun" }, GameObject.Find("Player").GetComponent<vp_PlayerInventory>().ItemInstances.Select(i => i.name));
	}

	[Fact]
	public void HeadShotsPayFiftyBodyShotsTwentyAndDamageInfoOnlyHurts () {
		// A head shot of 1 takes Dwarf1 to -48 and pays 50. The later body shot on Dwarf2 of 1
		// leaves health 1 and adds 20, so the total is 70.
		string head = Play("level1", "shoot Dwarf1/Head 1");
		Assert.Equal(-48f, AI("Dwarf1").health);
		Assert.Equal(50, gm.odometer.getValue());
		Assert.Contains("Head shot!", head);
		Assert.Contains("sound: headShotSoundFx", head);
		Assert.Equal(2.5f, Engine.objects.Single(o => o.name == "HeadShotFx").transform.position.y);
		Do("shoot Dwarf2 1");
		Assert.Equal(1f, AI("Dwarf2").health);
		Assert.Equal(70, gm.odometer.getValue());
		Assert.Equal("70", gm.odometer.GetComponent<UILabel>().text);
		// Damage sent as a plain message lowers health but pays nothing and bumps neither shot
		// variable, which both stay at 1.
		GameObject.Find("Dwarf3").SendMessage("Damage", new vp_DamageInfo(1));
		Assert.Equal(1f, AI("Dwarf3").health);
		Assert.Equal(70, gm.odometer.getValue());
		Assert.Equal(1, Var("EnemyHeadShot"));
		Assert.Equal(1, Var("EnemyNormalShot"));
	}

	[Fact]
	public void KillsAreCountedAndAchievementsUnlockAtSevenAndTwenty () {
		// The 0.1 s wait lets the head-shot kill register before the other deaths are posted.
		Play("level1", "shoot Dwarf1/Head 1", "wait 0.1", "post AnimalDead", "post BigBossDead");
		Assert.Equal(1, Var("EnemyDead"));
		Assert.Equal(1, Var("AnimalDead"));
		Assert.Equal(1, Var("BigBossDead"));
		// 19 posts take EnemyDead from 1 to 20. A count of exactly one per ID shows that neither
		// unlock repeats on the kills after its threshold.
		string posts = Do(Enumerable.Repeat("post EnemyDead", 19).ToArray());
		Assert.Equal(1, Count(posts, "unlock achievement YOUR_ACHIEVEMENT_ID_1"));
		Assert.Equal(1, Count(posts, "unlock achievement YOUR_ACHIEVEMENT_ID_2"));
	}

	[Fact]
	public void StreakGivesComboAtTwoPerfectAtThreeThenStartsAgain () {
		// A single kill pays nothing immediately, so the odometer stays at 0.
		Play("level1", "post EnemyDead");
		Assert.Equal(0, gm.odometer.getValue());
		Do("post AnimalDead", "wait 0.1");
		// The second kill in the streak pays 190 and starts the combo popup.
		Assert.Equal(190, gm.odometer.getValue());
		Assert.True(gm.CenterPopupCombo.GetComponent<TweenPosition>().tweenFactor > 0);
		Do("post BigBossDead", "wait 0.1");
		// The third kill adds 210, giving 400, and shows the perfect popup.
		Assert.Equal(190 + 210, gm.odometer.getValue());
		Assert.True(gm.CenterPopupPerfect.GetComponent<TweenPosition>().tweenFactor > 0);
		Do("post EnemyDead");
		// The streak restarts, so the fourth kill pays nothing again and the fifth adds 190,
		// giving 590.
		Assert.Equal(400, gm.odometer.getValue());
		Do("post EnemyDead");
		Assert.Equal(590, gm.odometer.getValue());
	}

	[Fact]
	public void PlayerDamagedBreaksTheStreakAndLeavesTwoStars () {
		// PlayerDamaged between the two kills prevents a combo. After 54 s the level ends with 600
		// money and two stars saved for level1.
		Play("level1", "post EnemyDead", "post PlayerDamaged", "post EnemyDead", "wait 54");
		Assert.Equal(4 * 150, gm.odometer.getValue());
		Assert.Equal(2, PlayerPrefs.GetInt("level1"));
		Assert.Equal(0, gm.ThirdStar.alpha);
	}

	[Fact]
	public void DwarfDiesDespawnsRevivesAndStopsOnLose () {
		// Dwarf health is 2 after a revive (see below), so a body shot of 2 kills.
		Play("level1", "shoot Dwarf1 2", "wait 0.1");
		Assert.Equal(("Dead", 1), (AI("Dwarf1").currentState.name, Var("EnemyDead")));
		GameObject dwarf = GameObject.Find("Dwarf1");
		Assert.False(dwarf.GetComponent<CapsuleCollider>().enabled || dwarf.GetComponentInChildren<SphereCollider>().enabled);
		Assert.Single(Engine.objects, o => o.name == "DeSpawnFx");
		// Three seconds after death the dwarf is inactive with zero scale.
		Do("wait 3");
		Assert.False(dwarf.activeSelf);
		Assert.Equal(Vector3.zero, dwarf.transform.localScale);
		Do("spawn Dwarf1", "wait 1");
		Assert.Equal(("Idle", 2f), (AI("Dwarf1").currentState.name, AI("Dwarf1").health));
		Assert.True(dwarf.GetComponent<CapsuleCollider>().enabled && dwarf.GetComponentInChildren<SphereCollider>().enabled);
		Assert.Equal(Vector3.one, dwarf.transform.localScale);
		// Seek speed is 1 on level1 and 3 on level3 for the same dwarf.
		Assert.Equal(1, AI("Dwarf1").GetStateByName("Seek").movementSpeed);
		// Dwarf3 is forced into Seek first, to show that the lose condition returns it to Idle and
		// disables both its AI and its NavMeshAgent.
		Do("state Dwarf3 Seek", "post GameLoseCondition");
		Assert.Equal("Idle", AI("Dwarf3").currentState.name);
		Assert.False(AI("Dwarf3").enabled || AI("Dwarf3").GetComponent<NavMeshAgent>().enabled);
		Play("level3");
		Assert.Equal(3, AI("Dwarf1").GetStateByName("Seek").movementSpeed);
	}

	[Fact]
	public void RevivalOnSniperLevelsGivesHalfHealth () {
		Play("level1");
		// The flags are set after loading and before the kills, so the later revives use half
		// health: 0.5 instead of 2 for the dwarf and 20 for the boss.
		GameObject.Find("Dwarf1").GetComponent<dwarfsDeadTrigger>().sniperLevel = true;
		GameObject.Find("BigBoss").GetComponent<biggBossDeadTrigger>().sniperLevel = true;
		Do("shoot Dwarf1/Head 1", "shoot BigBoss/Head 1", "wait 4", "spawn Dwarf1", "spawn BigBoss");
		Assert.Equal(0.5f, AI("Dwarf1").health);
		Assert.Equal(0.5f, AI("BigBoss").health);
	}

	[Fact]
	public void BossRisesShakesSeeksDiesAndRevives () {
		// Going through Idle2 and Idle3, then waiting 3.1 s, leaves the boss at (4, 5, 30) with
		// three shakes of strength 2 printed.
		string rise = Play("level1", "state BigBoss Idle2", "state BigBoss Idle3", "wait 3.1");
		GameObject boss = GameObject.Find("BigBoss");
		Assert.Equal(new Vector3(4, 5, 30), boss.transform.position);
		Assert.Equal(3, Count(rise, "camera shake: 2"));
		Do("state BigBoss Seek");
		// Entering Seek stops the rise tween.
		Assert.False(boss.GetComponent<TweenPosition>().enabled);
		Do("shoot BigBoss/Head 1", "wait 0.1");
		Assert.Equal(1, Var("BigBossDead"));
		Assert.False(boss.GetComponent<CapsuleCollider>().enabled);
		Do("wait 3", "spawn BigBoss");
		Assert.Equal(("Idle", 20f), (AI("BigBoss").currentState.name, AI("BigBoss").health));
		Assert.True(boss.GetComponent<CapsuleCollider>().enabled);
	}

	[Fact]
	public void BossFiresAProjectileAtItsTargetOnlyWhenItHasOne () {
		// Given the target "none", the attack spawns nothing. Given Player, exactly one projectile
		// appears at LaunchPoint, faces the player and carries the damage argument 5.
		Play("level1", "attack BigBoss none 5");
		Assert.DoesNotContain(Engine.objects, o => o.name == "Projectile");
		Do("attack BigBoss Player 5");
		GameObject shot = Engine.objects.Single(o => o.name == "Projectile");
		Transform launch = GameObject.Find("BigBoss/LaunchPoint").transform;
		Assert.Equal(launch.position, shot.transform.position);
		Assert.Equal((GameObject.Find("Player").transform.position - launch.position).normalized, shot.transform.forward);
		Assert.Equal(5, shot.GetComponent<ExampleProjectile>().damage);
	}

	[Fact]
	public void AnimalTakesHitsWhileAliveThenEndsTheGame () {
		// A 0.25 hit moves the slider from 1 to 0.75. A hit of 1 takes it to 0 without ending the
		// game; only a further hit followed by a 4.1 s wait ends it.
		Play("level1", "shoot Animal 0.25", "wait 0.1");
		Assert.Equal(0.75f, Get<UISlider>("animalHealthSlider").value);
		Do("shoot Animal 1", "wait 0.1");
		Assert.Equal(0, Get<UISlider>("animalHealthSlider").value);
		Assert.False(LevelSettings.IsGameOver);
		Do("shoot Animal 1", "wait 4.1");
		Assert.Equal("You shot the animal!", Get<UILabel>("animalHealthLabel").text);
		Assert.True(LevelSettings.IsGameOver);
		Assert.False(AI("Dwarf1").enabled);
		Assert.Equal(1, gm.WindowLevelFailed.GetComponent<UIPanel>().alpha);
	}

	[Fact]
	public void WavesMoveTheLabelAndBarAndBringTheBossCutsceneAfterWaveThree () {
		Play("level1");
		// The bar is the wave number over 4: Wave 1 gives 0.25, Wave 2 after 10.1 s gives 0.5, and
		// Wave 4 at 30.1 s gives 1.
		Assert.Equal(("Wave 1", 0.25f), (gm.waveLabel.text, gm.waveProgressBar.value));
		string levelUp = Do("wait 10.1");
		Assert.Equal(("Wave 2", 0.5f), (gm.waveLabel.text, gm.waveProgressBar.value));
		Assert.Contains("sound: levelUpSound", levelUp);
		Assert.True(gm.CenterPopupLevelUp.GetComponent<TweenPosition>().tweenFactor > 0);
		Do("wait 20");
		Assert.Equal(("Wave 4", 1f), (gm.waveLabel.text, gm.waveProgressBar.value));
		Assert.False(gm.topMessageBigBoss.activeSelf);
		// At 40.1 s the boss message appears, the player is moved to a fixed point and movement
		// stops. It resumes 7.1 s later, and no level-up sound follows in the next 3 s.
		Do("wait 10");
		Assert.True(gm.topMessageBigBoss.activeSelf);
		Assert.Equal(new Vector3(90.633f, 1.480f, 108.094f), GameObject.Find("Player").transform.position);
		Assert.False(GameObject.Find("Player").GetComponent<vp_FPController>().canMove);
		Assert.Equal(("Wave 4", 1f), (gm.waveLabel.text, gm.waveProgressBar.value));
		Do("wait 7.1");
		Assert.True(GameObject.Find("Player").GetComponent<vp_FPController>().canMove);
		Assert.DoesNotContain("levelUpSound", Do("wait 3"));
		foreach (string scene in new[] { "level2", "level3", "level4", "level5" }) {
			Play(scene);
			// On the other scenes the label text comes from the localization key scene name plus
			// "WaveName".
			Assert.Equal(Localization.Get(scene + "WaveName"), gm.waveLabel.text);
		}
	}

	[Fact]
	public void WinScreenShowsStatsAndSavesScoreAndStarsAndSubmitsOnce () {
		// The preset level2 score shows that the total "score" key is the sum of the level scores:
		// level1's money plus 1000.
		PlayerPrefs.SetInt("scorelevel2", 1000);
		string win = Play("level1", "shoot Dwarf1/Head 1", "wait 55");
		Assert.Equal("Killed: 1", gm.killedLabel.text);
		Assert.Equal("Money: " + gm.odometer.getValue() + "$", gm.moneyLabel2.text);
		Assert.Equal(("50 s.", "50 s."), (gm.timeLabel.text, gm.timeLabel2.text));
		Assert.Equal(1, gm.WindowLevelCompleted.GetComponent<UIPanel>().alpha);
		Assert.Equal(gm.odometer.getValue(), PlayerPrefs.GetInt("scorelevel1"));
		Assert.Equal(gm.odometer.getValue() + 1000, PlayerPrefs.GetInt("score"));
		Assert.Equal((3, 1f), (PlayerPrefs.GetInt("level1"), gm.ThirdStar.alpha));
		Assert.False(gm.crosshair.activeSelf);
		// Exactly one submission of the new total appears in all the output of the winning run.
		Assert.Equal(1, Count(win, "submit score " + PlayerPrefs.GetInt("score")));
	}

	[Fact]
	public void GooglePlaySubmitsNoScoreOfZero () {
		PlayerPrefs.SetInt("score", 0);
		// The score is 0 when the level starts. Changing it to 500 afterwards brings no submission
		// within the next 0.1 s.
		Play("level1", "wait 0.1");
		PlayerPrefs.SetInt("score", 500);
		Assert.DoesNotContain("submit score", Do("wait 0.1"));
	}

	[Fact]
	public void LoseScreenShowsStatsSwapsTheListenerAndShowsTheFailWindow () {
		Play("level1", "wait 2");
		// showRemaining is turned on 2 s into the level, before the loss; the time label then
		// reads "60 s.".
		gm.myGameTime.showRemaining = true;
		Do("post GameLoseCondition", "wait 4.1");
		Assert.Equal(("Killed: 0", "Money: 0$"), (gm.killedLabel.text, gm.moneyLabel.text));
		Assert.Equal("60 s.", gm.timeLabel2.text);
		// On loss, the player's AudioListener is turned off and the UICamera's source and listener
		// are turned on.
		Assert.False(GameObject.Find("Player").GetComponent<AudioListener>().enabled);
		GameObject ui = GameObject.Find("UICamera");
		Assert.True(ui.GetComponent<AudioSource>().enabled && ui.GetComponent<AudioListener>().enabled);
		Assert.Equal(1, gm.WindowLevelFailed.GetComponent<UIPanel>().alpha);
		Assert.Equal(0, gm.WindowLevelCompleted.GetComponent<UIPanel>().alpha);
	}

	[Fact]
	public void EveryFrameFollowsHealthAndColoursTheCrosshairOnTargets () {
		Play("level1");
		// A health of 0.4 reaches both the slider and the PlayerHealth world variable after one
		// 0.1 s wait.
		GameObject.Find("Player").GetComponent<vp_FPPlayerEventHandler>().Health.Set(0.4f);
		Do("wait 0.1");
		Assert.Equal(0.4f, gm.playerHealthSlider.value);
		Assert.Equal(0.4f, WorldVariableTracker.GetWorldVariable("PlayerHealth").CurrentFloatValue);
		// The crosshair is red in the starting view and turns white once the camera faces the
		// Animal.
		Assert.Equal(Color.red, gm.crosshair.GetComponent<UISprite>().color);
		GameObject.Find("Player/PlayerCamera").transform.LookAt(GameObject.Find("Animal").transform);
		Do("wait 0.1");
		Assert.Equal(Color.white, gm.crosshair.GetComponent<UISprite>().color);
	}

	[Fact]
	public void ExtraLifeAndAmmoButtonsRefillThePlayer () {
		PlayerPrefs.SetInt("ExtraLife", 1);
		PlayerPrefs.SetInt("ExtraAmmo", 1);
		Play("level1");
		vp_FPPlayerEventHandler player = GameObject.Find("Player").GetComponent<vp_FPPlayerEventHandler>();
		player.Health.Set(0.3f);
		Assert.Contains("player HUD: Full health!", Do("click extraLifeButton"));
		Assert.Equal(1, player.Health.Get());
		Assert.Contains("player HUD: Full ammo!", Do("click extraAmmoButton"));
		// Extra ammo fills every unit bank to 100.
		Assert.All(player.GetComponent<vp_PlayerInventory>().InternalUnitBanks, bank => Assert.Equal(100, bank.Count));
	}

	[Fact]
	public void BombsAreFoundThrownAndTheButtonHidesOnlyAtZero () {
		// Each activateExplosionButton post adds one bomb, so two posts give a count of 2.
		Play("level1", "post activateExplosionButton", "post activateExplosionButton");
		Assert.Equal("2", gm.bombCountLabel.text);
		Do("click throwBombButton", "wait 0.1");
		// One bomb kills all four enemies but leaves the Animal idle. The boss counts under
		// BigBossDead, not EnemyDead, so the results are 3 and 1.
		Assert.All(new[] { "Dwarf1", "Dwarf2", "Dwarf3", "BigBoss" }, name => Assert.Equal("Dead", AI(name).currentState.name));
		Assert.Equal("Idle", AI("Animal").currentState.name);
		Assert.Equal((3, 1), (Var("EnemyDead"), Var("BigBossDead")));
		Assert.True(gm.throwBombButton.GetComponent<BoxCollider>().enabled);
		Do("click throwBombButton");
		Assert.Equal("0", gm.bombCountLabel.text);
		Assert.False(gm.throwBombButton.GetComponent<BoxCollider>().enabled);
		// With the collider off, the third click hits nothing.
		Assert.Contains("nothing there", Do("click throwBombButton"));
	}

	[Fact]
	public void BoxExplosionEndsTheWaveOnlyWhileThePlayerLives () {
		Play("level1", "post levelEndedWithBoxExplosion");
		Assert.Equal("Wave 2", gm.waveLabel.text);
		// At zero health, a second box explosion no longer advances the wave.
		GameObject.Find("Player").GetComponent<vp_FPPlayerEventHandler>().Health.Set(0);
		Do("post levelEndedWithBoxExplosion");
		Assert.Equal("Wave 2", gm.waveLabel.text);
	}

	[Fact]
	public void CameraMusicMenusAndLookSpeedAnswerTheirControls () {
		// Trim plus Equal means the post prints only this shake line.
		Assert.Equal("camera shake: 4", Play("level1", "post shakeCamera").Trim());
		Do("click musicOnOffButton");
		Assert.True(WaveMusicChanger.isMuted);
		Do("click musicOnOffButton");
		Assert.False(WaveMusicChanger.isMuted);
		Do("click exitButton");
		Assert.Equal((0f, 1f), (gm.pausePanel.alpha, gm.quitPanel.alpha));
		Do("click stayButton");
		Assert.Equal((1f, 0f), (gm.pausePanel.alpha, gm.quitPanel.alpha));
		// After quit and 10 s, the loading panel is showing and the wave is still 1.
		Do("click quitButton", "wait 10");
		Assert.Equal((1f, "Wave 1"), (gm.loadingPanel.alpha, gm.waveLabel.text));
		Do("post activateLoadingPanelFromMainMenu");
		Assert.Equal(1, gm.centerLoadingPanel.alpha);
		// Each look button steps the joystick value by 0.1: 0.5 becomes 0.6, giving x sensitivity
		// 1.8. Two slower clicks give 0.4, which is saved, and four decimal places absorb float
		// rounding.
		Do("drag joystick 0.5", "click lookFasterButton");
		Assert.Equal(0.6 * 3, gm.touchLook.RotationSensitivity.x, 4);
		Do("click lookSlowerButton", "click lookSlowerButton");
		Assert.Equal(0.4, PlayerPrefs.GetFloat("joystick"), 4);
	}

	[Fact]
	public void GooglePlayShowsBoardsAndUnlocksByName () {
		Play("level1");
		Assert.Contains("show leaderboard YOUR_LEADERBOARD_ID", Do("click leaderboardButton"));
		Assert.Contains("show achievements", Do("click achievementsButton"));
		GameObject.Find("googlePlayServices").GetComponent<googlePlayServices>().unlockAchievement("FirstBlood");
		// Reads the buffer directly: nothing cleared it after the last Do, so the unlock line
		// printed by the direct call is still there.
		Assert.Contains("unlock achievement FirstBlood", output.ToString());
	}
}
