/*
 * Runs one level's HUD, scoring and end screens in response to named notifications. Start
 * subscribes to kill, damage, wave, bomb and win/lose events and caches the player's camera,
 * controller, event handler and inventories, which almost every later method uses. Kill handlers
 * update counters in WorldVariableTracker, pay currency through updateGameCurrency, and raise
 * combo or perfect popups from a shared streak counter that PlayerDamaged resets. Update copies
 * player health to the slider and a world variable each frame and tints the crosshair by raycast.
 * Popups, the boss intro and the end screen run as coroutines, and the win screen writes score and
 * star rating to PlayerPrefs.
 */
using System.Collections;
using DarkTonic.CoreGameKit;
using UnityEngine;
using AIBehavior;
using UnityEngine.SceneManagement;

public class gameManager : MonoBehaviour
{
    //Labels
    public UILabel waveLabel;
    //Objects
    public UIProgressBar waveProgressBar;
    //Audio
    public AudioClip levelUpSound;
    public AudioClip perfectSound;
    public AudioClip comboSound;
    public AudioClip missionCompletedSound;
    public AudioClip giftSoundFx;
    public AudioClip specialSoundClip;

    public GameObject CenterPopupStart;
    public GameObject CenterPopupBonusTime;
    public GameObject CenterPopupCombo;
    public GameObject CenterPopupGameOver;
    public GameObject CenterPopupLevelUp;
    public GameObject CenterPopupMissionClear;
    public GameObject CenterPopupPerfect;
    public GameObject WindowLevelCompleted;
    public GameObject WindowLevelFailed;

    /// <summary>
    /// Shows the running currency; its getValue() becomes the saved level score on the win screen.
    /// </summary>
    public Odometer odometer;
    public UISlider playerHealthSlider;
    public UIPanel topRightPanel;
    public UIPanel topLeftPanel;
    public UIPanel bottomRightPannel;
    public UIPanel bottomLeftPannel;
    public UIPanel topCenterPanel;
    public GameObject crosshair;
    public GameObject hudTextPrefab;
    /// <summary>
    /// Created in Start under HUDRoot; used by updateGameCurrency and EnemyHeadShot for floating
    /// text.
    /// </summary>
    private HUDText mText;
    public AudioClip headShotSoundFx;
    public UISlider joystick;
    public vp_UITouchLook touchLook;
    public UIToggle musicOnOffButton;
    public GameObject topMessageBigBoss;
    public UIPanel fadePanel;       
     public UIPanel pausePanel;
     public UIPanel quitPanel;
     public UIPanel loadingPanel;
     public UIPanel centerLoadingPanel;
    public UIPanel ThirdStar;
    public GameObject throwBombButton;
    public UILabel killedLabel;
    public UILabel moneyLabel;
    public UILabel timeLabel;
    
    public UILabel killedLabel2;
    public UILabel moneyLabel2;
    public UILabel timeLabel2;
    public UILabel gameTimeLabelMain;

    public UIGameTime myGameTime;


    public UILabel bombCountLabel;





    //Variables
    public int minumumEnemyCountForSingleSpawner = 1;
    /// <summary>
    /// Both spawner bounds are copied into the EnemySpawnMinCount and EnemySpawnMaxCount world
    /// variables once, in Start; this class does not push later changes.
    /// </summary>
    public int maximumEnemyCountForSingleSpawner = 2;
    public int howManyWavesDoWeHave = 5;
    vp_FPCamera m_Camera = null;
    vp_FPController m_Controller = null;
    vp_FPPlayerEventHandler m_Player = null;

    /// <summary>
    /// Set to 3 in Start and lowered to 2 by any PlayerDamaged; the win screen stores it as the
    /// level's star count.
    /// </summary>
    private int levelRanking;    
    bool thrownBombButtonIsActive;
    /// <summary>
    /// Raised by one per activateExplosionButton and lowered by one per explodeBomb; the bomb
    /// button is hidden again when it reaches 0.
    /// </summary>
    int  bombCount;


    private GameObject[] enemies;
    /// <summary>
    /// Limits which layers the crosshair raycast in Update can hit.
    /// </summary>
    public LayerMask rayMask;


    private vp_PlayerInventory m_Inventory;
    private vp_Inventory theInventory;

    public GameObject extraAmmoButton;
    public GameObject extraLifeButton;


    void Start()
    {
        if (Application.systemLanguage.ToString() == "Turkish")
            Localization.language = "Turkish";
        else Localization.language = "English";
        //Framereate
        Application.targetFrameRate = 30;
        //Notifications
        NotificationCenter.DefaultCenter.AddObserver(this, "EnemyHeadShot");
        NotificationCenter.DefaultCenter.AddObserver(this, "EnemyNormalShot");
        NotificationCenter.DefaultCenter.AddObserver(this, "EnemyDead");
        NotificationCenter.DefaultCenter.AddObserver(this, "GameLoseCondition");
        NotificationCenter.DefaultCenter.AddObserver(this, "GameWinCondition");

        NotificationCenter.DefaultCenter.AddObserver(this, "WaveStarted");
        NotificationCenter.DefaultCenter.AddObserver(this, "WaveEnded");

        NotificationCenter.DefaultCenter.AddObserver(this, "PlayerDamaged");

        NotificationCenter.DefaultCenter.AddObserver(this, "AnimalDead");

        NotificationCenter.DefaultCenter.AddObserver(this, "BigBossDead");


        NotificationCenter.DefaultCenter.AddObserver(this, "activateLoadingPanel");
        NotificationCenter.DefaultCenter.AddObserver(this, "activateLoadingPanelFromMainMenu");

        NotificationCenter.DefaultCenter.AddObserver(this, "shakeCamera");
        NotificationCenter.DefaultCenter.AddObserver(this, "shakeCamera3");
        NotificationCenter.DefaultCenter.AddObserver(this, "activateExplosionButton");
        NotificationCenter.DefaultCenter.AddObserver(this, "deActivateExplosionButton");
        NotificationCenter.DefaultCenter.AddObserver(this, "levelEndedWithBoxExplosion");

        // Each lookup needs an object tagged Player in the scene; the cached references are used
        // without null checks throughout the class.
        m_Camera = GameObject.FindWithTag("Player").GetComponentInChildren<vp_FPCamera>();
        m_Controller = GameObject.FindWithTag("Player").GetComponent<vp_FPController>();
        m_Player = GameObject.FindWithTag("Player").GetComponentInChildren<vp_FPPlayerEventHandler>();

        m_Inventory = GameObject.FindWithTag("Player").GetComponent<vp_PlayerInventory>();
        // Searched scene-wide rather than on the player; giveAmmo reads its unit banks to find
        // ammo types by name.
        theInventory = FindObjectOfType(typeof(vp_Inventory)) as vp_Inventory;
 
        //SpawnManager
        WorldVariableTracker.GetWorldVariable("EnemySpawnMinCount").SetIntValueIfAllowed(minumumEnemyCountForSingleSpawner);
        WorldVariableTracker.GetWorldVariable("EnemySpawnMaxCount").SetIntValueIfAllowed(maximumEnemyCountForSingleSpawner);
        //Poping Message
        GameObject newGO = NGUITools.AddChild(HUDRoot.go, hudTextPrefab);
        mText = newGO.GetComponentInChildren<HUDText>();

        // With no saved value the default 0.2 gives rotation sensitivity 0.6 horizontally and 0.4
        // vertically; every place that sets the slider applies the same 3x and 2x factors.
        if (PlayerPrefs.HasKey("joystick"))
        {
            joystick.value = PlayerPrefs.GetFloat("joystick");
            touchLook.RotationSensitivity.x = joystick.value * 3.0f;
            touchLook.RotationSensitivity.y = joystick.value * 2.0f;
        }
        else
        {
            joystick.value = 0.2f;
            touchLook.RotationSensitivity.x = joystick.value * 3.0f;
            touchLook.RotationSensitivity.y = joystick.value * 2.0f;
        }
        // Later slider moves go through updateJoystickSensitivity, which also saves the value.
        EventDelegate.Set(joystick.onChange, delegate() { updateJoystickSensitivity(); });



        levelRanking = 3; //three star is in waiting state

        // Runs last because giveWeapon needs m_Inventory, which is cached above.
        checkInAppPurchaseItems();

    }
    /// <summary>
    /// Only the presence of each key counts; the stored values are never read.
    /// </summary>
    private void checkInAppPurchaseItems() 
    {
        if (PlayerPrefs.HasKey("ExtraLife")) extraLifeButton.SetActive(true);
        if (PlayerPrefs.HasKey("ExtraAmmo")) extraAmmoButton.SetActive(true);
        if (PlayerPrefs.HasKey("Revolver")) giveWeapon("Revolver");
        if (PlayerPrefs.HasKey("Machinegun")) giveWeapon("Machinegun");
        if (PlayerPrefs.HasKey("Pistol")) giveWeapon("Pistol");
        if (PlayerPrefs.HasKey("SMG")) giveWeapon("SMG");
        if (PlayerPrefs.HasKey("Shotgun")) giveWeapon("Shotgun");

    }
    /// <summary>
    /// Every unit bank whose type name equals ammoName gets ammoCount units, so duplicate banks of
    /// the same type are each filled.
    /// </summary>
    private void giveAmmo(string ammoName, int ammoCount)
    {
        for (int i = 0; i < theInventory.InternalUnitBanks.Count; i++)
        {
            if (theInventory.InternalUnitBanks[i].UnitType.name == ammoName)
            {
                m_Inventory.TryGiveUnits(theInventory.InternalUnitBanks[i], ammoCount);
            }
        }

    }
    /// <summary>
    /// Matches item caps by type name and offers that type to the player with ID 0; names with no
    /// matching cap give nothing.
    /// </summary>
    private void giveWeapon(string weaponName)
    {
        for (int i = 0; i < m_Inventory.m_ItemCapInstances.Count; i++)
        {
            if (m_Inventory.m_ItemCapInstances[i].Type.name == weaponName)
            {
                m_Inventory.TryGiveItem(m_Inventory.m_ItemCapInstances[i].Type, 0);
            }
        }
    }
    public void giveExtraLife()
    {
        // Sets health to 1, the value Update then copies straight into the health slider.
        m_Player.Health.Set(1);
        m_Player.HUDText.Send(Localization.Get("fullHealthLabel"));
        
    }
    public void giveExtraAmmo()
    {
        giveAmmo("Bullet", 100);
        giveAmmo("MachinegunBullet", 100);
        giveAmmo("ShotgunShell", 100);
        m_Player.HUDText.Send(Localization.Get("fullAmmoLabel"));

    }
    public void shakeCamera()
    {
        // Uses strength 4, the same as explodeBomb; the triple shake uses 2.
        m_Player.CameraBombShake.Send(4.0f);
    }
    public void shakeCamera3()
    {
        // Three shakes of strength 2, each after a one-second wait, so the last one comes about
        // three seconds after the call.
        StartCoroutine(WaitAndStartTripleShaking());
    }
    private void levelEndedWithBoxExplosion()
    {
        // Ends the wave only while the player still has health above 0.
        if(m_Player.Health.Get()>0)
           LevelSettings.EndWave();
    }
    private void activateExplosionButton()
    {
        // Slides the bomb button in and enables its collider; each call adds one bomb even when
        // the button is already showing.
        throwBombButton.GetComponent<TweenPosition>().PlayForward();
        throwBombButton.GetComponent<BoxCollider>().enabled = true;
        thrownBombButtonIsActive = true;
        m_Player.HUDText.Send(Localization.Get("foundBombLabel"));
        bombCount = bombCount+1;
        bombCountLabel.text = bombCount.ToString();
        NGUITools.PlaySound(comboSound);
    }
    private void deActivateExplosionButton()
    {
        throwBombButton.GetComponent<TweenPosition>().PlayReverse();
        throwBombButton.GetComponent<BoxCollider>().enabled = false;
        thrownBombButtonIsActive = false;
        NGUITools.PlaySound(comboSound);
    }
    /// <summary>
    /// Kills every object tagged Enemy that has AIBehaviors by setting its health to 0 and forcing
    /// the "Got Hit" state. Example: after two bomb pickups the count is 2, so the first explosion
    /// leaves 1 and the button stays; the second brings it to 0 and hides the button.
    /// </summary>
    public void explodeBomb()
    {
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemies)
        {
            if (enemy.GetComponent<AIBehaviors>() != null)
            {
                enemy.GetComponent<AIBehaviors>().SetHealthValue(0.0f);
                enemy.GetComponent<AIBehaviors>().ChangeActiveStateByName("Got Hit");
                
            }
        }

        m_Player.CameraBombShake.Send(4.0f);
        bombCount = bombCount-1;
        bombCountLabel.text = bombCount.ToString(); 
        if (bombCount == 0)
        {
            throwBombButton.GetComponent<TweenPosition>().PlayReverse();
            throwBombButton.GetComponent<BoxCollider>().enabled = false;
            thrownBombButtonIsActive = false;
        }
    }
    /// <summary>
    /// The first shake fires one second after the start, not at once.
    /// </summary>
    IEnumerator WaitAndStartTripleShaking()
    {
        yield return new WaitForSeconds(1.0f);
        m_Player.CameraBombShake.Send(2.0f);
        yield return new WaitForSeconds(1.0f);
        m_Player.CameraBombShake.Send(2.0f);
        yield return new WaitForSeconds(1.0f);
        m_Player.CameraBombShake.Send(2.0f);

    }
    void bigBossWaveStarted()
    {
        StartCoroutine(WaitAndDoBigBossAnimations());
    }
    /// <summary>
    /// A fixed seven-second intro: hide the HUD, select weapon 0, stop movement and attacks, block
    /// input, fade out and move the player to a viewing spot with the boss message on. It then
    /// waits 2 s, fades in for 3 s, fades out for 2 s, and finally moves the player to a second
    /// spot and restores input, weapon 1 and the HUD.
    /// </summary>
    IEnumerator WaitAndDoBigBossAnimations()
    {
        bottomRightPannel.alpha = 0;
        pausePanel.alpha = 0;
        touchLook.gameObject.GetComponent<BoxCollider>().enabled = false;
        m_Player.SetWeapon.TryStart<int>(0);
        m_Controller.Stop();
        m_Player.Attack.TryStop();
        m_Player.InputAllowGameplay.Set(false);

        fadePanel.gameObject.GetComponent<TweenAlpha>().PlayForward();
        m_Player.Position.Set(new Vector3(90.633f, 1.480f, 108.094f));
        m_Player.Rotation.Set(new Vector3(0.0f, -36.2549f, 0.0f));
        topMessageBigBoss.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        fadePanel.gameObject.GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(3.0f);
        fadePanel.gameObject.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(2.0f);

        fadePanel.gameObject.GetComponent<TweenAlpha>().PlayReverse();
        m_Player.Position.Set(new Vector3(90.06f, 1.480f, 78.21f));
        m_Player.Rotation.Set(new Vector3(0.0f, 22.29f, 0.0f));
        m_Player.InputAllowGameplay.Set(true);
        // Input and the controller come back only after the second move, so the player cannot act
        // during the intro.
        m_Controller.Activate();
        touchLook.gameObject.GetComponent<BoxCollider>().enabled = true;
        bottomRightPannel.alpha = 1;
        m_Player.SetWeapon.TryStart<int>(1);
        pausePanel.alpha = 1;

    }
    public void musicOnOff()
    {
        // The toggle's current value decides the state, so calling this while the toggle is on
        // always unmutes.
        if (musicOnOffButton.value == true)
        {
            Debug.Log("Enable Music");
           WaveMusicChanger.UnmuteMusic();
        }
        else
        {
            Debug.Log("Disable Music");
            WaveMusicChanger.MuteMusic();
        }
    }
    public void activateExitMenu()
    {
        // The pause, quit and loading panels are shown one at a time by alpha; this and the next
        // two methods each leave exactly one of them visible.
        pausePanel.alpha = 0;
        quitPanel.alpha = 1;
        loadingPanel.alpha = 0;

    }
    public void deActivateExitMenu()
    {
        pausePanel.alpha = 1;
        quitPanel.alpha = 0;
        loadingPanel.alpha = 0;
    }
    public void activateLoadingPanel()
    {
        // Unpauses the player and pauses the wave spawner before showing the loading panel.
        m_Player.Pause.Set(false);

        pausePanel.alpha = 0;
        quitPanel.alpha = 0;
        loadingPanel.alpha = 1;
        LevelSettings.PauseWave();
    }
    public void activateLoadingPanelFromMainMenu()
    {
        centerLoadingPanel.alpha = 1;
        // Fades out the failure window so the centre loading panel is not covered.
        WindowLevelFailed.GetComponent<TweenAlpha>().PlayReverse();
    }
    void updateJoystickSensitivity()
    {
        // Horizontal sensitivity is 3x the slider value and vertical is 2x; the value is saved
        // under "joystick" for the next Start.
        touchLook.RotationSensitivity.x = joystick.value * 3.0f;
        touchLook.RotationSensitivity.y = joystick.value * 2.0f;

        PlayerPrefs.SetFloat("joystick", joystick.value);
    }
    public void increaseJoystickSensitivity()
    {
        // Steps of 0.1; for example 0.2 becomes 0.3, giving 0.9 horizontally and 0.6 vertically.
        joystick.value = joystick.value + 0.1f;
        touchLook.RotationSensitivity.x = joystick.value * 3.0f;
        touchLook.RotationSensitivity.y = joystick.value * 2.0f;
        PlayerPrefs.SetFloat("joystick", joystick.value);
    }
    public void decreaseJoystickSensitivity()
    {
        joystick.value = joystick.value - 0.1f;
        touchLook.RotationSensitivity.x = joystick.value * 3.0f;
        touchLook.RotationSensitivity.y = joystick.value * 2.0f;
        PlayerPrefs.SetFloat("joystick", joystick.value);
    }
    void EnemyHeadShot()
    {
        // A headshot pays 50 and shows a blue floating label; the kill itself is counted
        // separately by EnemyDead.
        WorldVariableTracker.GetWorldVariable("EnemyHeadShot").SetIntValueIfAllowed(WorldVariableTracker.GetWorldVariable("EnemyHeadShot").CurrentIntValue+1);
     
        updateGameCurrency(50);

        mText.Add(Localization.Get("headShotLabel"), Color.blue, 0.05f);

        NGUITools.PlaySound(headShotSoundFx);
    }
    void EnemyNormalShot()
    {
        WorldVariableTracker.GetWorldVariable("EnemyNormalShot").SetIntValueIfAllowed(WorldVariableTracker.GetWorldVariable("EnemyNormalShot").CurrentIntValue + 1);
       
        // A body shot pays 20 and shows no label.
        updateGameCurrency(20);

    }
    void EnemyDead()
    {
        // EnemyDead counts only regular enemies; the kill total on the end screen also adds
        // AnimalDead and BigBossDead.
        WorldVariableTracker.GetWorldVariable("EnemyDead").SetIntValueIfAllowed(WorldVariableTracker.GetWorldVariable("EnemyDead").CurrentIntValue + 1);
       
        WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").SetIntValueIfAllowed(WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").CurrentIntValue + 1);
        // Equality checks, so each achievement is requested once, when the running count passes
        // exactly 7 or 20.
        if (WorldVariableTracker.GetWorldVariable("EnemyDead").CurrentIntValue == 7)
        {
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_1");
        }
        if (WorldVariableTracker.GetWorldVariable("EnemyDead").CurrentIntValue == 20)
        {
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_2");
        }

        // The streak counter is shared by all three death handlers and cleared by PlayerDamaged.
        // With no damage taken: kill 1 does nothing, kill 2 triggers combo, kill 3 triggers
        // perfect and resets to 0, and kill 5 triggers combo again.
        if (WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").CurrentIntValue == 3)
        {
            doPerfect();
            WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").SetIntValueIfAllowed(0);

        }
        else if (WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").CurrentIntValue == 2)
        {
            doCombo();
        }
        
    }
    void AnimalDead()
    {
        // Same streak rules as EnemyDead but without achievements.
        WorldVariableTracker.GetWorldVariable("AnimalDead").SetIntValueIfAllowed(WorldVariableTracker.GetWorldVariable("AnimalDead").CurrentIntValue + 1);
        WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").SetIntValueIfAllowed(WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").CurrentIntValue + 1);
        if (WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").CurrentIntValue == 3)
        {
            doPerfect();
            WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").SetIntValueIfAllowed(0);

        }
        else if (WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").CurrentIntValue == 2)
        {
            doCombo();
        }
    }
    void BigBossDead()
    {
        // Same streak rules as EnemyDead but without achievements.
        WorldVariableTracker.GetWorldVariable("BigBossDead").SetIntValueIfAllowed(WorldVariableTracker.GetWorldVariable("BigBossDead").CurrentIntValue + 1);
        
        WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").SetIntValueIfAllowed(WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").CurrentIntValue + 1);
        if (WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").CurrentIntValue == 3)
        {
            doPerfect();
            WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").SetIntValueIfAllowed(0);

        }
        else if (WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").CurrentIntValue == 2)
        {
            doCombo();
        }

    }
    void doPerfect()
    {
        // A perfect pays 210 in total: 60 here plus the 150 that the popup coroutine adds.
        StartCoroutine(activateDeactivateCenterPopupItem(2.0f, CenterPopupPerfect, perfectSound,null));
        updateGameCurrency(60);
    }
    void doCombo()
    {
        
        // A combo pays 190 in total: 40 here plus the 150 that the popup coroutine adds.
        StartCoroutine(activateDeactivateCenterPopupItem(2.0f, CenterPopupCombo, comboSound,null));
        updateGameCurrency(40);
    }

    void updateGameCurrency(int value)
    {
        // Currency is stored in three places at once: the GameCurrency world variable, the
        // odometer and a red "+value $" floating text.
        WorldVariableTracker.GetWorldVariable("GameCurrency").SetIntValueIfAllowed(WorldVariableTracker.GetWorldVariable("GameCurrency").CurrentIntValue + value);
        odometer.IncrementJump(value);
        mText.Add("+"+value+" $", Color.red, 0.05f);
    }
    void GameWinCondition()
    {
        // Both outcomes share one helper; the flag chooses between saving results and switching
        // the audio listener.
        StartCoroutine(youLoseOrYouWinHelper(2.0f, true, CenterPopupMissionClear));
        
    }
    void GameLoseCondition()
    {
        StartCoroutine(youLoseOrYouWinHelper(2.0f, false, CenterPopupGameOver));
    }
    void WaveStarted()
    {
        if(LevelSettings.HasNextWave)
        {
            // Levels 2 to 5 show a fixed localized title for every wave; other scenes show the
            // wave's own name.
            if(SceneManager.GetActiveScene().name=="level2")
            {
                waveLabel.text = Localization.Get("level2WaveName");
            }
            else if (SceneManager.GetActiveScene().name == "level3")
            {
                waveLabel.text = Localization.Get("level3WaveName");
            }
            else if (SceneManager.GetActiveScene().name == "level4")
            {
                waveLabel.text = Localization.Get("level4WaveName");
            }
            else if (SceneManager.GetActiveScene().name == "level5")
            {
                waveLabel.text = Localization.Get("level5WaveName");
            }
            else waveLabel.text = LevelSettings.CurrentWaveInfo.waveName;
            

            // Progress is one step per wave, with the step set by the wave count minus one.
            // Example: 6 wave entries give steps of 0.2, so sequenced wave 0 shows 0.2 and wave 4
            // shows 1.0.
            waveProgressBar.value = (1.0f/(LevelSettings.WaveLengths.Count-1)) * (LevelSettings.CurrentWaveInfo.sequencedWaveNumber + 1);

        }
        
    }
    void WaveEnded()
    {
        // The level-up popup also pays 150 through the popup coroutine.
        if (LevelSettings.HasNextWave)
            StartCoroutine(activateDeactivateCenterPopupItem(2.0f, CenterPopupLevelUp, levelUpSound,specialSoundClip));
        // The boss intro starts when the wave that just ended has sequenced number 3.
        if (LevelSettings.ActiveWaveInfo.sequencedWaveNumber == 3)
        {
            bigBossWaveStarted();
        }
    }
    void PlayerDamaged()
    {
        //we recieved damagein the level already.
        
        //reset players one shot combo counter
        WorldVariableTracker.GetWorldVariable("EnemyKillForComboOrPerfect").SetIntValueIfAllowed(0);

        // A single hit caps the level at two stars; nothing in this class raises it back to 3.
        levelRanking = 2; //two star is in waiting state
    }
    void Update()
    {
        //Slider control for player health
        playerHealthSlider.value = m_Player.Health.Get();
        // Health is copied every frame, so other systems can read PlayerHealth without the player
        // reference.
        WorldVariableTracker.GetWorldVariable("PlayerHealth").SetFloatValueIfAllowed(m_Player.Health.Get());
       
        
        // Forces a full garbage collection on every 27th frame.
        if (Time.frameCount % 27 == 0) System.GC.Collect();

        //Changing crosshair color
        RaycastHit hit;
        
        // Only hits within 100 units on rayMask change the colour; when nothing is hit, the
        // crosshair keeps its last colour.
        if (Physics.Raycast(m_Camera.transform.position, m_Camera.transform.forward, out hit, 100.0f, rayMask))
        {
           
            if (hit.transform.gameObject.tag == "Enemy" || hit.transform.gameObject.tag == "Creakable" || hit.transform.gameObject.tag == "Head")
            {
                crosshair.GetComponent<UISprite>().color = Color.red;
            }
            else crosshair.GetComponent<UISprite>().color = Color.white;
        }
        
    }
    /// <summary>
    /// Every call adds 150 currency whatever popup it shows. The entry sound plays at once; at the
    /// exit, specialFx plays if given, otherwise soundFx plays again.
    /// </summary>
    IEnumerator activateDeactivateCenterPopupItem(float waitTime, GameObject item, AudioClip soundFx,AudioClip specialFx)
    {
        item.GetComponent<TweenPosition>().PlayForward();
        NGUITools.PlaySound(soundFx);
        updateGameCurrency(150);
        yield return new WaitForSeconds(waitTime);
        if (specialFx!=null)
        {
            NGUITools.PlaySound(specialFx);
        }
        else NGUITools.PlaySound(soundFx);
        item.GetComponent<TweenPosition>().PlayReverse();

    }
    IEnumerator youLoseOrYouWinHelper(float waitTime, bool win, GameObject targetPopup)
    {
        // Posted first so other listeners stop before the popup and summary appear.
        NotificationCenter.DefaultCenter.PostNotification(this, "ImmediateStop");
        
        if (win)
        {
            
            NGUITools.PlaySound(missionCompletedSound);
            targetPopup.GetComponent<TweenPosition>().PlayForward();
            yield return new WaitForSeconds(waitTime);
            
            targetPopup.GetComponent<TweenPosition>().PlayReverse();
            yield return new WaitForSeconds(1.0f);
            topRightPanel.alpha = 0;
            topLeftPanel.alpha = 0;
            topCenterPanel.alpha = 0;
            bottomLeftPannel.alpha = 0;
            bottomRightPannel.alpha = 0;
            crosshair.SetActive(false);
            m_Player.InputAllowGameplay.Set(false);
            m_Controller.Stop();
            m_Player.Attack.TryStop();
            // Kills shown are regular enemies, animals and bosses added together.
            killedLabel.text= Localization.Get("killedLabel") +" "+ (WorldVariableTracker.GetWorldVariable("EnemyDead").CurrentIntValue+WorldVariableTracker.GetWorldVariable("AnimalDead").CurrentIntValue+WorldVariableTracker.GetWorldVariable("BigBossDead").CurrentIntValue).ToString();
            killedLabel2.text = killedLabel.text;
            moneyLabel.text = Localization.Get("moneyLabel") +" "+ odometer.getValue() + "$";
            //Save the score for level
            PlayerPrefs.SetInt("score"+SceneManager.GetActiveScene().name, odometer.getValue());
            //Save the total score
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("scorelevel1")+ PlayerPrefs.GetInt("scorelevel2") +PlayerPrefs.GetInt("scorelevel3") + PlayerPrefs.GetInt("scorelevel4") + PlayerPrefs.GetInt("scorelevel5"));
            moneyLabel2.text = moneyLabel.text;
            

            // In countdown mode the time shown is the configured limit, not the time actually
            // used.
            if (myGameTime.showRemaining)
            {
                timeLabel.text = myGameTime.timeLimit.ToString()+" s.";
                timeLabel2.text = timeLabel.text;
               
            }
            else
            {
                timeLabel.text = gameTimeLabelMain.text;
                timeLabel2.text = timeLabel.text;
               
            }
            WindowLevelCompleted.GetComponent<TweenAlpha>().PlayForward();
            WindowLevelCompleted.GetComponent<TweenScale>().PlayForward();
            


            // Three stars only if no PlayerDamaged arrived; otherwise 2 is saved and the third
            // star is hidden.
            if(levelRanking!=3)
            {
                ThirdStar.alpha = 0;
                PlayerPrefs.SetInt(levelManager.levelNamePointer, 2);
            }
            else
            {
                ThirdStar.alpha = 1;
                PlayerPrefs.SetInt(levelManager.levelNamePointer, 3);
            }


            


        }
        else
        {
            
            NGUITools.PlaySound(missionCompletedSound);
            // Moves audio from the player's listener to the camera that NGUI finds for layer 24,
            // so sound keeps playing after the player view stops.
            m_Player.GetComponent<AudioListener>().enabled = false;
            NGUITools.FindCameraForLayer(24).GetComponent<AudioSource>().enabled = true;
            NGUITools.FindCameraForLayer(24).GetComponent<AudioListener>().enabled = true;

            targetPopup.GetComponent<TweenPosition>().PlayForward();
            yield return new WaitForSeconds(waitTime);
            
            targetPopup.GetComponent<TweenPosition>().PlayReverse();
            yield return new WaitForSeconds(1.0f);
            topRightPanel.alpha = 0;
            topLeftPanel.alpha = 0;
            topCenterPanel.alpha = 0;
            bottomLeftPannel.alpha = 0;
            bottomRightPannel.alpha = 0;
            crosshair.SetActive(false);
            m_Player.InputAllowGameplay.Set(false);
            m_Controller.Stop();
            m_Player.Attack.TryStop();
            killedLabel.text = Localization.Get("killedLabel") + " " + (WorldVariableTracker.GetWorldVariable("EnemyDead").CurrentIntValue + WorldVariableTracker.GetWorldVariable("AnimalDead").CurrentIntValue + WorldVariableTracker.GetWorldVariable("BigBossDead").CurrentIntValue).ToString();
            killedLabel2.text = killedLabel.text;
            moneyLabel.text = Localization.Get("moneyLabel") + " " + odometer.getValue() + "$";
            moneyLabel2.text = moneyLabel.text;

            if (myGameTime.showRemaining)
            {
                timeLabel.text = myGameTime.timeLimit.ToString() + " s.";
                timeLabel2.text = timeLabel.text;
              
            }
            else
            {
                timeLabel.text = gameTimeLabelMain.text;
                timeLabel2.text = timeLabel.text;
              
            }
            // The lose branch fills the same labels but saves no score or star rating.
            WindowLevelFailed.GetComponent<TweenAlpha>().PlayForward();
            WindowLevelFailed.GetComponent<TweenScale>().PlayForward();
        }
    }
}
