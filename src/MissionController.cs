/*
 * Runs one mission scene from setup to its end. Awake's PreInit pauses the game and shows the
 * loading screen, then publishes the static Instance and wires the UI, the pause popup and the
 * player's events. The Init coroutine optionally plays a cartoon and then calls StartMovement,
 * which activates every MissionObject and lifts the pause. During play, LateUpdate turns distance
 * gained into experience, and Update pushes changes of speed to every SpeedObject. Player events
 * lead into lose or win flows, which pass through StopMission before a popup offers restart, home,
 * the next mission or a revive limited by TotalAmountOfTries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Inctance of mission, calls init for all objects
/// </summary>
public class MissionController : MonoBehaviour
{
	/// <summary>
	/// Assigned only in PreInit, during Awake, so Instance returns null until this component has
	/// woken. Each loaded mission scene overwrites it with its own controller.
	/// </summary>
	private static MissionController _instance;
	public static MissionController Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Although public, this field is overwritten in PreInit by FindObjectOfType, so a value set in
	/// the inspector is replaced.
	/// </summary>
	public Jim _jim;

	private MissionInputContoller _input;
	private MissionScore _missionScore;
	private GamePausePopup _pausePopup;
	private GamePlayMenuSubForm _gamePlayMenu;
	
	/// <summary>
	/// Set on the first press in PlayVideoAds and cleared only at the end of ReviveJim, so further
	/// presses are ignored while a revive is pending.
	/// </summary>
	private bool _watchedVideoAds = false;
	private GameLosePopup _gameLosePopup;
	private GameWinPopup _gameWinPopup;
	private GameWinPopupNightLevel _gameWinPopupNightLevel;

	[SerializeField]
	protected int _missionIndex = default(int);
	public bool IsGameOver = false;
    /// <summary>
    /// Compared with _prefSpeed on every Update. _prefSpeed starts at 0, so any nonzero speed
    /// reaches all SpeedObjects on the first frame.
    /// </summary>
    public float speed = SpeedObject.DEFAULT_SPEED_IN_PERCENT;
    private float _prefSpeed;
	/// <summary>
	/// Last whole distance already turned into experience, so each frame counts only the newly
	/// gained metres.
	/// </summary>
	private int _previousValueDistance = 0;
	[SerializeField]
	private int timesContinue = 0;
    const int TotalAmountOfTries = 3; 
	/// <summary>
	/// Starts at 30 and grows in Player_OnChangeScore.
	/// </summary>
	private int _score = 30;

	/// <summary>
	/// Unity runs Awake on the scene's active objects before any Start, so Instance and the event
	/// wiring exist before Start methods run.
	/// </summary>
	void Awake()
	{
		PreInit();
	}

	void Start()
	{
		// Init is a coroutine because it waits for the end of the first frame before choosing
		// between the cartoon and the start logo.
		StartCoroutine(Init());
	}

	void LateUpdate()
	{
        // Experience accrues only while the game is not paused.
        if(PauseController.Instance.IsPause==false)
		    ChangeExperience();
	}

	/// <summary>
	/// Changeses the experience on every new integer distance.
	/// </summary>
	void ChangeExperience()
	{
		// Example: last distance 10 and DistanceTraveled 12.7 give CalculateNewExperience(10, 12),
		// since the cast truncates. If CurrentLevelValues is 95, the result is 7 and the threshold
		// is 100, then 102 reaches the threshold and the level-up branch runs, and the 7 is not
		// added in that branch.
		int maxValueForNextLevel = PlayerExperience.GetMaxValueForNextLevel (PlayerStatistic.Instance.Data.CurrentLevel);
		int diffExperience = PlayerExperience.CalculateNewExperience (_previousValueDistance, (int)_jim.DistanceTraveled);
		// Stored after the difference is computed so the next frame measures only distance gained
		// since now.
		_previousValueDistance = (int)_jim.DistanceTraveled;

		if(PlayerStatistic.Instance.Data.CurrentLevelValues + diffExperience >= maxValueForNextLevel)
		{
			bool levelUped = PlayerExperience.GoToNextLevelExperience();
			// GoToNextLevelExperience reports whether a level was gained, and the animation plays
			// only when it was.
			if(levelUped)
			{
				_gamePlayMenu.ShowUpLevelAnimation();
			}
		}
		else
		{
			PlayerStatistic.Instance.Data.CurrentLevelValues+= diffExperience;
		}

		// update indicator
		_gamePlayMenu.SetExperienceIndictorValue(PlayerStatistic.Instance.Data.CurrentLevel, PlayerStatistic.Instance.Data.CurrentLevelValues);
	}

	/// <summary>
	/// Pauses and shows loading before the rest of the setup, so nothing moves until StartMovement
	/// lifts the pause. Audio is muted when the player's Music setting is off.
	/// </summary>
	void PreInit()
	{
		AudioEffectsController.Instance.SetMute(!PlayerStatistic.Instance.Data.Music);
		AudioEffectsController.Instance.PlayLevelMusic();

        PauseController.Instance.SetPause(true);
        CommonUI.Instance.ShowLoading();

		_instance = this;

		// init pool
		ObjectsPool.Init();

		// init mission score counter
		_missionScore = new MissionScore ();

		// init UI
		_gamePlayMenu = new GamePlayMenuSubForm();
		_gamePlayMenu.UseBlurOverlay = false;
		_gamePlayMenu.OnPause += Pause;
		_gamePlayMenu.Show(null);
		_gamePlayMenu.Init ();
		_gamePlayMenu.SetCoinsIndictorValue(Wallet.Instance.Amount);
		_gamePlayMenu.SetExperienceIndictorValue(PlayerStatistic.Instance.Data.CurrentLevel, PlayerStatistic.Instance.Data.CurrentLevelValues);
		
		_pausePopup = new GamePausePopup();
		_pausePopup.DestroyOnClose = false;
		// The popup is kept after closing (DestroyOnClose is false) and reused on each pause.
		// Every close starts the Resume countdown.
		_pausePopup.OnClose += delegate(ModalWindow model) { Resume(); };
		_pausePopup.LoadHidden();

		_pausePopup.AddButtonCallbacs(GoToHomeScreen, Restart);
		
		// init stage player
		_jim = FindObjectOfType<Jim>();
		_jim.Init();
		_jim.OnChangeHealth += Player_OnChangeHealth;
		_jim.OnChangeScore += Player_OnChangeScore;
		_jim.OnReceiveDamage += Player_OnReceiveDamage;
		_jim.OnFell += StopJimRuning;
		_jim.OnDied += LoseMission;
		_jim.OnCollided += OnCollidedHandler;
		// After a revive, the controller's OnRunAfterRevival reactivates the objects that
		// StopMission deactivated and lifts the pause through StartMovement.
		_jim.Controller.OnRunAfterRevival += StartMovement;
		
		JimAligner jimAligner = FindObjectOfType<JimAligner>();
		jimAligner.Init();

		LevelEnvironmentParts envPartsMover = FindObjectOfType<LevelEnvironmentParts>();
		envPartsMover.Init ();
		
		SignsDistanceTraveledController signsDistanceTrevelledController = FindObjectOfType<SignsDistanceTraveledController>();
		signsDistanceTrevelledController.Init(_jim.transform);

		_gamePlayMenu.SetWaterIndictorValue(_jim.Health, _jim.MaxHealth);

		_input = MissionInputContoller.Instance;
		// Touches on the pause button are excluded from gameplay input.
		_input.AddNotActiveAreas(_gamePlayMenu.GetButtonPause());
	}
	/// <summary>
	/// Runs after the first frame ends. Both branches end in the start logo and StartMovement, but
	/// the cartoon branch waits until the cartoon closes, then clears NeedShowCartoon and saves so
	/// the cartoon is shown only once.
	/// </summary>
	IEnumerator Init ()
	{
		yield return new WaitForEndOfFrame ();
		
		PlayerStatistic.Instance.Data.Level = _missionIndex;

		if(PlayerStatistic.Instance.Data.NeedShowCartoon)
		{
			CartoonSubForm cartoonForm = new CartoonSubForm();
			
			CommonUI.Instance.HideLoading();
			CommonUI.Instance.ShowSubForm(cartoonForm);
			
			cartoonForm.OnClose += delegate (ModalWindow modalWindow ){
				PlayerStatistic.Instance.Data.NeedShowCartoon = false;
				PlayerStatistic.Instance.Save();

				_gamePlayMenu.BeginShowingStartLogo(_missionIndex, null);
				StartMovement();
			};
		}
		else
		{
			_gamePlayMenu.BeginShowingStartLogo(_missionIndex, null);
			StartMovement();
		}

	}
	
	/// <summary>
	/// Objects are activated before the pause is lifted, so they start moving together.
	/// </summary>
	void StartMovement()
	{
		ActivateAllObjects ();

		CommonUI.Instance.HideLoading ();
		PauseController.Instance.SetPause (false);
	}

	/// <summary>
	/// The indicator shows the sum before the wallet itself is updated. For example, a wallet of
	/// 100 and a value of 5 show 105, and then Wallet.Update receives 5.
	/// </summary>
	public void IncreaseCoinsAmount(decimal value)
	{
		_gamePlayMenu.SetCoinsIndictorValue(Wallet.Instance.Amount+value);
		UpdateCoinsAmount(value);
	}

	void Player_OnChangeHealth (float newHealthValue, float prevHealthValue)
	{
		_gamePlayMenu.SetWaterIndictorValue(_jim.Health, _jim.MaxHealth);
	}
	
	/// <summary>
	/// Runs only when the score did not drop. The cast applies before the division, so a maxScore
	/// of 500 adds 500/82 = 6 to _score.
	/// </summary>
	void Player_OnChangeScore (float newScoreValue, float prevScoreValue)
	{
		if(newScoreValue >= prevScoreValue)
		{
			MissionStatisticInfo info = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(_missionIndex);
			int value = (int)info.maxScore/82;
			_score+= value;
		}
	}
	
	void Player_OnReceiveDamage ()
	{
	}
	
	/// <summary>
	/// On mission TWENTYFOUR a death counts as a win, so that mission ends through
	/// CompleteMissionWin and never shows the lose popup.
	/// </summary>
	void LoseMission ()
	{
        if (_missionIndex == MissionIndexes.TWENTYFOUR)
        {
            CompleteMissionWin();
            return;
        }
		AudioEffectsController.Instance.PlayGameOverEffect();
		StopMission();
		ShowGameLosePopup ();
	}
	
	/// <summary>
	/// Both branches compute the score and stars from the same distance. On mission TWENTYFOUR the
	/// night popup's third button is PlayVideoAds rather than GoToNextMission, which is why
	/// ReviveJim closes this popup for that mission.
	/// </summary>
	void ShowGameWinPopup ()
	{
        if (_missionIndex == MissionIndexes.TWENTYFOUR)
        {
            _gameWinPopupNightLevel = new GameWinPopupNightLevel();
            _gameWinPopupNightLevel.Show(null);
            _gameWinPopupNightLevel.UseBlurOverlay = true;

            int score = _missionScore.CalculateScore(_jim.DistanceTraveled);
            _gameWinPopupNightLevel.SetContent(_missionIndex, _missionScore.CalculateWinStar(_jim.DistanceTraveled), score);
            _gameWinPopupNightLevel.AddButtonCallbacs(GoToHomeScreen, Restart, PlayVideoAds);
            ChekingBestDistance(score);
        }
        else
        {
            _gameWinPopup = new GameWinPopup();
            _gameWinPopup.Show(null);
            _gameWinPopup.UseBlurOverlay = true;

            int score = _missionScore.CalculateScore(_jim.DistanceTraveled);
            _gameWinPopup.SetContent(_missionIndex, _missionScore.CalculateWinStar(_jim.DistanceTraveled), score);
            _gameWinPopup.AddButtonCallbacs(GoToHomeScreen, Restart, GoToNextMission);
            ChekingBestDistance(score);
        }
	}
	
	void ShowGameLosePopup ()
	{
		_gameLosePopup = new GameLosePopup();
		_gameLosePopup.Show(null);
		_gameLosePopup.AddButtonCallbacs(GoToHomeScreen, PlayVideoAds, Restart);
		// GameObject.Find returns null when no active object has this name, and GetComponent would
		// then throw. With timesContinue at 1 the text reads 2.
		GameObject.Find("ReviveTriesLeft").GetComponent<Text>().text = (TotalAmountOfTries - timesContinue).ToString();
	}
	
	private void UpdateCoinsAmount(decimal coins)
	{
		Wallet.Instance.Update(coins, 
                               delegate(decimal amount) {
                                    
                                }, delegate(){ });
	}

    /// <summary>
    /// Complete current mission
    /// </summary>
	public void CompleteMissionWin ()
	{
		AudioEffectsController.Instance.PlayCompleteMissionWinEffect();
		StopMission ();
	    // StopMission has already saved by this point, so the best score, score copy and unlock
	    // below are saved again at the end.
	    ShowGameWinPopup();
        // When the mission's dynamicScore exceeds its stored Score, it replaces it.
        MissionStatisticInfo current_mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(this._missionIndex);
        if (current_mission != null && current_mission.dynamicScore > current_mission.Score)
        {
            current_mission.Score = current_mission.dynamicScore;
        }
        // This reads the entry for the next mission index. The result is null when there is no
        // next mission, and the block then does nothing.
        MissionStatisticInfo missionInfo = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(this._missionIndex + 1);
        if (missionInfo != null)
        {
            missionInfo.IsOpened = true;
        }
        PlayerStatistic.Instance.Save();
	}

    /// <summary>
    /// Stops the player and the background movement
    /// </summary>
    private void StopJimRuning()
    {
        // Called when the player falls. It deactivates only the MovementObjects on the player
        // container and under the background container, and it neither pauses the game nor saves.
        GameObject.Find("Container_Jim").GetComponent<MovementObject>().Deactivate();
        MovementObject[] bacgrounds = GameObject.Find("Container_Background").GetComponentsInChildren<MovementObject>();
        foreach(MovementObject a in bacgrounds) {
            a.Deactivate();
        }
    }

    /// <summary>
    /// Disable all objects in current mission; stops sounds
    /// </summary>
	private void StopMission()
	{
        
		// Objects are always deactivated and the data is always saved, but the pause and the audio
		// stops are applied only when the game is not already paused. This avoids repeating them
		// after Pause has already stopped the sounds, for example when Restart is chosen from the
		// pause popup.
		DeactivateAllObjects();
        if (PauseController.Instance.IsPause == false)
        {
            PauseController.Instance.SetPause(true);

            AudioEffectsController.Instance.StopRunEffects();
            AudioEffectsController.Instance.StopEnemiesFugitives(true);
            AudioEffectsController.Instance.MuteBirdFlyEffect(true);
        }
        PlayerStatistic.Instance.Save();
	}
	/// <summary>
    /// Change bacground speed
    /// </summary>
    void Update()
    {
        // Runs even while paused. The scene-wide search for SpeedObjects happens only on frames
        // where speed has changed.
        if (_prefSpeed != speed)
        {
            _prefSpeed = speed;
            ChangeSpeedInPercentageForAllObjects(speed);
        }
    }

    /// <summary>
    /// Restart current mission
    /// </summary>
	public void Restart()
	{
        StopMission();
		AudioEffectsController.Instance.PlayClickEffect();
		// Reloads the scene by its active name, so every field here starts over, including
		// timesContinue.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	/// <summary>
    /// Go to home page 
    /// </summary>
	public void GoToHomeScreen()
	{
        StopMission();
		AudioEffectsController.Instance.PlayClickEffect();
		SceneManager.LoadScene(ScenesMap.HOME);
	}
	
    /// <summary>
    /// Go to next mission
    /// </summary>
	public void GoToNextMission()
	{
		StopMission();
		AudioEffectsController.Instance.PlayClickEffect();
        ScenesLoader.LoadNextMissionScene(_missionIndex);
	}
	

	/// <summary>
    /// Change to pause
    /// </summary>
	private void Pause()
	{
		// The same PauseController.Pause call ends the countdown in ResumeAfterNSeconds. It enters
		// the pause here and leaves it there.
		AudioEffectsController.Instance.StopRunEffects();
		AudioEffectsController.Instance.MuteBirdFlyEffect(true);
		AudioEffectsController.Instance.StopEnemiesFugitives(true);
		_pausePopup.Show(null);
		PauseController.Instance.Pause();
	}

    /// <summary>
    /// Change to play
    /// </summary>
	private void Resume()
	{
		AudioEffectsController.Instance.PlayClickEffect();
		_gamePlayMenu.ShowCountdown();
		AudioEffectsController.Instance.PlayCountdownEffect();
		_gamePlayMenu.SetCountdown(3);
		// The countdown starts at 3, and the coroutine steps it down and unpauses after three
		// seconds.
		StartCoroutine(ResumeAfterNSeconds(3, 0));
	}
	
	/// <summary>
	/// Each frame starts a new coroutine that carries the accumulated timer, instead of looping. It
	/// uses unscaled time, so it still advances if the game's time scale is stopped. Example: once
	/// timer passes 1.0 it shows 2, from 2.0 it shows 1, and once timer reaches 3 it hides the
	/// countdown and resumes. SetCountdown is repeated on every frame within each window.
	/// </summary>
	IEnumerator ResumeAfterNSeconds(float timePeriod, float timer=0f)
	{
		yield return new WaitForEndOfFrame();
		timer += Time.unscaledDeltaTime;
		
		if((int)timer == 1)
		{
			_gamePlayMenu.SetCountdown(2);
		}
		if((int)timer == 2)
		{
			_gamePlayMenu.SetCountdown(1);
		}
		if(timer < timePeriod)
		{
			StartCoroutine(ResumeAfterNSeconds(timePeriod, timer));
		}
		else
		{
			_gamePlayMenu.HideCountdown();
			PauseController.Instance.Pause();
			AudioEffectsController.Instance.PlayRunEffect(_jim.Controller.GetCurrentTransform());
			AudioEffectsController.Instance.MuteBirdFlyEffect(false);
			AudioEffectsController.Instance.StopEnemiesFugitives(false);
		}
	}

	/// <summary>
    /// Disable all objects
    /// </summary>
	private void DeactivateAllObjects()
	{
		// FindObjectsOfType returns only active objects, so a MissionObject that is inactive now
		// is skipped.
		MissionObject[] objects = FindObjectsOfType<MissionObject>();
		foreach(MissionObject obj in objects)
		{
			obj.Deactivate();
		}
	}

	/// <summary>
    /// Activate all objects
    /// </summary>
	private void ActivateAllObjects()
	{
		MissionObject[] objects = FindObjectsOfType<MissionObject>();
		foreach(MissionObject obj in objects)
		{
			obj.Activate();
		}
	}

	/// <summary>
	/// Passes the percentage unchanged to each SpeedObject found in the scene.
	/// </summary>
	private void ChangeSpeedInPercentageForAllObjects(float speed)
    {
        SpeedObject[] objects = FindObjectsOfType<SpeedObject>();
        foreach (SpeedObject obj in objects)
        {
            obj.ChangeSpeedInPercentage(speed);
        }
    }

    public void ChangeLevel()
	{
			LevelVariableObjectsController.Instance.ChangeLevel();
	}

    /// <summary>
    /// Derived from the scene's build index, not from _missionIndex. A build index of 5 gives level
    /// 4.
    /// </summary>
    public int GetCurrentLevel()
    {
        return SceneManager.GetActiveScene().buildIndex - 1;
    }

    /// <summary>
    /// Keeps the higher of the new score and the stored score for the mission matching
    /// GetCurrentLevel. Levels outside 1 to 24, such as build index 1, which gives level 0, change
    /// nothing. Example: build index 5 selects Mission4.
    /// </summary>
    private void ChekingBestDistance(int score)
    {
        switch (GetCurrentLevel())
        {
            case 1:
                if (score > PlayerStatistic.Instance.Data.Mission1.Score)
                {
                    PlayerStatistic.Instance.Data.Mission1.Score = score;
                }
                break;
            case 2:
                if (score > PlayerStatistic.Instance.Data.Mission2.Score)
                {
                    PlayerStatistic.Instance.Data.Mission2.Score = score;
                }
                break;
            case 3:
                if (score > PlayerStatistic.Instance.Data.Mission3.Score)
                {
                    PlayerStatistic.Instance.Data.Mission3.Score = score;
                }
                break;
            case 4:
                if (score > PlayerStatistic.Instance.Data.Mission4.Score)
                {
                    PlayerStatistic.Instance.Data.Mission4.Score = score;
                }
                break;
            case 5:
                if (score > PlayerStatistic.Instance.Data.Mission5.Score)
                {
                    PlayerStatistic.Instance.Data.Mission5.Score = score;
                }
                break;
            case 6:
                if (score > PlayerStatistic.Instance.Data.Mission6.Score)
                {
                    PlayerStatistic.Instance.Data.Mission6.Score = score;
                }
                break;
            case 7:
                if (score > PlayerStatistic.Instance.Data.Mission7.Score)
                {
                    PlayerStatistic.Instance.Data.Mission7.Score = score;
                }
                break;
            case 8:
                if (score > PlayerStatistic.Instance.Data.Mission8.Score)
                {
                    PlayerStatistic.Instance.Data.Mission8.Score = score;
                }
                break;
            case 9:
                if (score > PlayerStatistic.Instance.Data.Mission9.Score)
                {
                    PlayerStatistic.Instance.Data.Mission9.Score = score;
                }
                break;
            case 10:
                if (score > PlayerStatistic.Instance.Data.Mission10.Score)
                {
                    PlayerStatistic.Instance.Data.Mission10.Score = score;
                }
                break;
            case 11:
                if (score > PlayerStatistic.Instance.Data.Mission11.Score)
                {
                    PlayerStatistic.Instance.Data.Mission11.Score = score;
                }
                break;
            case 12:
                if (score > PlayerStatistic.Instance.Data.Mission12.Score)
                {
                    PlayerStatistic.Instance.Data.Mission12.Score = score;
                }
                break;
            case 13:
                if (score > PlayerStatistic.Instance.Data.Mission13.Score)
                {
                    PlayerStatistic.Instance.Data.Mission13.Score = score;
                }
                break;
            case 14:
                if (score > PlayerStatistic.Instance.Data.Mission14.Score)
                {
                    PlayerStatistic.Instance.Data.Mission14.Score = score;
                }
                break;
            case 15:
                if (score > PlayerStatistic.Instance.Data.Mission15.Score)
                {
                    PlayerStatistic.Instance.Data.Mission15.Score = score;
                }
                break;
            case 16:
                if (score > PlayerStatistic.Instance.Data.Mission16.Score)
                {
                    PlayerStatistic.Instance.Data.Mission16.Score = score;
                }
                break;
            case 17:
                if (score > PlayerStatistic.Instance.Data.Mission17.Score)
                {
                    PlayerStatistic.Instance.Data.Mission17.Score = score;
                }
                break;
            case 18:
                if (score > PlayerStatistic.Instance.Data.Mission18.Score)
                {
                    PlayerStatistic.Instance.Data.Mission18.Score = score;
                }
                break;
            case 19:
                if (score > PlayerStatistic.Instance.Data.Mission19.Score)
                {
                    PlayerStatistic.Instance.Data.Mission19.Score = score;
                }
                break;
            case 20:
                if (score > PlayerStatistic.Instance.Data.Mission20.Score)
                {
                    PlayerStatistic.Instance.Data.Mission20.Score = score;
                }
                break;
            case 21:
                if (score > PlayerStatistic.Instance.Data.Mission21.Score)
                {
                    PlayerStatistic.Instance.Data.Mission21.Score = score;
                }
                break;
            case 22:
                if (score > PlayerStatistic.Instance.Data.Mission22.Score)
                {
                    PlayerStatistic.Instance.Data.Mission22.Score = score;
                }
                break;
            case 23:
                if (score > PlayerStatistic.Instance.Data.Mission23.Score)
                {
                    PlayerStatistic.Instance.Data.Mission23.Score = score;
                }
                break;
            case 24:
                if (score > PlayerStatistic.Instance.Data.Mission24.Score)
                {
                    PlayerStatistic.Instance.Data.Mission24.Score = score;
                }
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Tags are compared exactly, and any other tag leaves both counters unchanged.
    /// </summary>
    private void OnCollidedHandler(string tag)
    {
        if(tag == "Enemy")
        {
            _missionScore.NumberOfCollidedEnemy++;
        }
        if(tag == "WaterDrop")
        {
            _missionScore.CollectedWaterDropOnLevel++;
        }
    }

    /// <summary>
    /// If the revives are already used up, a press restarts the scene instead. Otherwise an ad
    /// plays only when the minimum interval since the last ad has passed and the rewarded placement
    /// is ready. In any other case the player is revived at once without an ad.
    /// </summary>
    private void PlayVideoAds()
    {
        if (!_watchedVideoAds)
        {
            _watchedVideoAds = true;
            AudioEffectsController.Instance.PlayClickEffect();
            if(timesContinue>=TotalAmountOfTries)
            {
                Restart();
                return;
            }
            if (Time.time - AdTimer.LastAdTime > AdTimer.minIntervalBetweenAds && Advertisement.IsReady("rewardedVideo"))
            AdsVideoController.Instance.PlayVideoAds(ReviveJim);
            else
            {
                ReviveJim();
            }
        }
    }

    /// <summary>
    /// Closes whichever popup offered the revive: the lose popup normally, or the night win popup
    /// on mission TWENTYFOUR. It then lifts the pause and revives the player. Each revive adds one
    /// to both timesContinue and the mission's loss count.
    /// </summary>
    private void ReviveJim()
    {
        timesContinue++;
        if(_missionIndex != MissionIndexes.TWENTYFOUR)
        {
            _gameLosePopup.Close(null);
        }
        else
        {
            _gameWinPopupNightLevel.Close(null);
        }
        PauseController.Instance.SetPause(false);
        _jim.Controller.BaseBehavior.Revive();

        AudioEffectsController.Instance.MuteBirdFlyEffect(false);
        AudioEffectsController.Instance.StopEnemiesFugitives(false);
        _watchedVideoAds = false;
        _missionScore.NumberOfLoses++;
    }
}
