/*
 * Fills the home screen from saved player data: each of the 24 mission panels gets its opened
 * state, its score and a play action, and the coin label follows the wallet. Init does this setup
 * and runs in Awake. Start then checks whether mission one is locked; if it is, Start resets the
 * saved statistics to defaults, saves them and runs Init again. InitSound and DeactivateSound keep
 * the sound button's sprite, the mute state and the saved Music flag in step. The store sub-form
 * is made in Init, and the two store methods open it on a chosen tab.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class HomeSceneController : MonoBehaviour
{
    [SerializeField]
    protected TextMeshProUGUI _coinsAmount;
    /// <summary>
    /// Needs at least 24 entries, since Init reads indexes 0 to 23.
    /// </summary>
    [SerializeField]
    protected List<MissionPanel> missionPanels = new List<MissionPanel>();
    [SerializeField]
    protected Button _gameCenterButton;
    [SerializeField]
    protected Button _soundButton;
    public Sprite ActiveSoundSprite;
    public Sprite DeactiveSoundSprite;
    /// <summary>
    /// Mirrors the saved Music flag: true means audio is unmuted.
    /// </summary>
    public bool isActiveSound;

    /// <summary>
    /// Kept so that OpenStore and OpenStoreForCoins show the same form object.
    /// </summary>
    private StoreSubForm _storeSubForm;

    private void Awake()
    {
        // Init reads PlayerStatistic synchronously. In this document, Bootstrap loads the home
        // scene only after the PlayerStatistic.Load callback has run.
        Init();
        // The listener is added once, in Awake, so each click makes one authentication call.
        _gameCenterButton.onClick.AddListener(() => LeaderboardManager.AuthenticateToGameCenter());
    }

    /// <summary>
    /// Runs twice when CheckLoadFirstLevels resets data; SetButtonAction replaces the play
    /// buttons' actions and the wallet handler is removed before it is added, so neither doubles.
    /// </summary>
    private void Init()
    {
        // Each block pairs panel k with one MissionIndexes constant and level index k. For
        // example, panel 0 reads MissionIndexes.ONE and loads level 0, and panel 23 reads
        // TWENTYFOUR and loads level 23. The indexes are literals in every lambda, so each button
        // keeps its own level.
        MissionStatisticInfo mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.ONE);
        // SetActive also refreshes the panel's open or locked visuals. The flag it stores is what
        // CheckLoadFirstLevels later reads back through GetActive.
        missionPanels[0].SetActive(mission.IsOpened);
        missionPanels[0].SetScore(mission.Score);
        missionPanels[0].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(0);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.TWO);
        missionPanels[1].SetActive(mission.IsOpened);
        missionPanels[1].SetScore(mission.Score);
        missionPanels[1].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(1);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.THREE);
        missionPanels[2].SetActive(mission.IsOpened);
        missionPanels[2].SetScore(mission.Score);
        missionPanels[2].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(2);
        });
                 
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.FOUR);
        missionPanels[3].SetActive(mission.IsOpened);
        missionPanels[3].SetScore(mission.Score);
        missionPanels[3].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(3);
        });
                  
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.FIVE);
        missionPanels[4].SetActive(mission.IsOpened);
        missionPanels[4].SetScore(mission.Score);
        missionPanels[4].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(4);
        });
           
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.SIX);
        missionPanels[5].SetActive(mission.IsOpened);
        missionPanels[5].SetScore(mission.Score);
        missionPanels[5].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(5);
        });
        
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.SEVEN);
        missionPanels[6].SetActive(mission.IsOpened);
        missionPanels[6].SetScore(mission.Score);
        missionPanels[6].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(6);
        });
                 
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.EIGHT);
        missionPanels[7].SetActive(mission.IsOpened);
        missionPanels[7].SetScore(mission.Score);
        missionPanels[7].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(7);
        });
                   
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.NINE);
        missionPanels[8].SetActive(mission.IsOpened);
        missionPanels[8].SetScore(mission.Score);
        missionPanels[8].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(8);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.TEN);
        missionPanels[9].SetActive(mission.IsOpened);
        missionPanels[9].SetScore(mission.Score);
        missionPanels[9].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(9);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.ELEVEN);
        missionPanels[10].SetActive(mission.IsOpened);
        missionPanels[10].SetScore(mission.Score);
        missionPanels[10].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(10);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.TWELVE);
        missionPanels[11].SetActive(mission.IsOpened);
        missionPanels[11].SetScore(mission.Score);
        missionPanels[11].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(11);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.THIRTEEN);
        missionPanels[12].SetActive(mission.IsOpened);
        missionPanels[12].SetScore(mission.Score);
        missionPanels[12].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(12);
        });
  
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.FOURTEEN);
        missionPanels[13].SetActive(mission.IsOpened);
        missionPanels[13].SetScore(mission.Score);
        missionPanels[13].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(13);
        });
  
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.FIFTEEN);
        missionPanels[14].SetActive(mission.IsOpened);
        missionPanels[14].SetScore(mission.Score);
        missionPanels[14].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(14);
        });
 
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.SIXTEEN);
        missionPanels[15].SetActive(mission.IsOpened);
        missionPanels[15].SetScore(mission.Score);
        missionPanels[15].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(15);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.SEVENTEEN);
        missionPanels[16].SetActive(mission.IsOpened);
        missionPanels[16].SetScore(mission.Score);
        missionPanels[16].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(16);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.EIGHTEEN);
        missionPanels[17].SetActive(mission.IsOpened);
        missionPanels[17].SetScore(mission.Score);
        missionPanels[17].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(17);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.NINTEEN);
        missionPanels[18].SetActive(mission.IsOpened);
        missionPanels[18].SetScore(mission.Score);
        missionPanels[18].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(18);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.TWENTY);
        missionPanels[19].SetActive(mission.IsOpened);
        missionPanels[19].SetScore(mission.Score);
        missionPanels[19].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(19);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.TWENTYONE);
        missionPanels[20].SetActive(mission.IsOpened);
        missionPanels[20].SetScore(mission.Score);
        missionPanels[20].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(20);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.TWENTYTWO);
        missionPanels[21].SetActive(mission.IsOpened);
        missionPanels[21].SetScore(mission.Score);
        missionPanels[21].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(21);
        });

        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.TWENTYTHREE);
        missionPanels[22].SetActive(mission.IsOpened);
        missionPanels[22].SetScore(mission.Score);
        missionPanels[22].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(22);
        });

        // Last block. Index 23 is the highest one used, so a list shorter than 24 entries throws
        // an out-of-range error by this point.
        mission = PlayerStatistic.Instance.Data.GetMissionStatisticByIndex(MissionIndexes.TWENTYFOUR);
        missionPanels[23].SetActive(mission.IsOpened);
        missionPanels[23].SetScore(mission.Score);
        missionPanels[23].SetButtonAction(() =>
        {
            AudioEffectsController.Instance.PlayClickEffect();
            ScenesLoader.LoadLevelAsync(23);
        });

        // A new form is made on every Init run, so after CheckLoadFirstLevels reruns Init the
        // store methods use the second form. Each form is set with DestroyOnClose false.
        _storeSubForm = new StoreSubForm();
        _storeSubForm.DestroyOnClose = false;

        Wallet.Instance.OnUpdate -= UpdateCoinsAmount;
        Wallet.Instance.OnUpdate += UpdateCoinsAmount;
        // The label is filled from the current Amount here; UpdateCoinsAmount only takes over on
        // later wallet updates.
        _coinsAmount.text = Wallet.Instance.Amount.ToString();
    }

    /// <summary>
    /// Start runs after Awake, so every panel's state from Init is already set when
    /// CheckLoadFirstLevels reads panel 0.
    /// </summary>
    private void Start()
    {
        CheckLoadFirstLevels();

        InitSound();
    }

    private void CheckLoadFirstLevels()
    {
        // A locked first mission is treated as data without valid progress. Defaults are written
        // and saved before Init reruns, so the stored data matches what the panels then show.
        if (!missionPanels[0].GetActive())
        {
            PlayerStatistic.Instance.Data.SetDefaultValues();
            PlayerStatistic.Instance.Save();
            Init();
        }
    }

    private void InitSound()
    {
        // Home music is started first, then SetMute gets the inverse of the saved flag: with Music
        // true, the call is SetMute(false).
        isActiveSound = PlayerStatistic.Instance.Data.Music;
        AudioEffectsController.Instance.PlayHomeSceneMusic();
        AudioEffectsController.Instance.SetMute(!isActiveSound);

        if (isActiveSound)
        {
            // overrideSprite replaces the shown sprite without changing the button's assigned
            // sprite.
            _soundButton.image.overrideSprite = ActiveSoundSprite;
        }
        else
        {
            _soundButton.image.overrideSprite = DeactiveSoundSprite;
        }
    }

    /// <summary>
    /// Drops the handler so the wallet stops writing to this controller's label once the object is
    /// destroyed.
    /// </summary>
    private void OnDestroy()
    {
        Wallet.Instance.OnUpdate -= UpdateCoinsAmount;
    }

    /// <summary>
    /// Receives the new total from Wallet.OnUpdate and writes it with decimal.ToString, so 150
    /// shows as "150".
    /// </summary>
    private void UpdateCoinsAmount(decimal amount)
    {
        _coinsAmount.text = amount.ToString();
    }

    /// <summary>
    /// Flips the sound state on each call: the sprite is chosen from the old value, then the flag
    /// is inverted, saved as Music and applied as mute. For example, with sound on, the button gets
    /// DeactiveSoundSprite, Music is saved as false and SetMute(true) is called.
    /// </summary>
    public void DeactivateSound()
    {
        if (isActiveSound)
        {
            _soundButton.image.overrideSprite = DeactiveSoundSprite;
        }
        else
        {
            _soundButton.image.overrideSprite = ActiveSoundSprite;
        }

        isActiveSound = !isActiveSound;
        PlayerStatistic.Instance.Data.Music = isActiveSound;
        // Saved on every toggle, so InitSound picks the choice up the next time this scene starts.
        PlayerStatistic.Instance.Save();
        AudioEffectsController.Instance.SetMute(!isActiveSound);
    }

    /// <summary>
    /// Show runs before SetTabIndex, so the form is open when the tab is selected.
    /// OpenStoreForCoins differs only in selecting tab 2 instead of 1.
    /// </summary>
    public void OpenStore()
    {
        AudioEffectsController.Instance.PlayClickEffect();
        AudioEffectsController.Instance.PlayWindowOpenEffect();
        _storeSubForm.Show();
        _storeSubForm.SetTabIndex(1);
    }

    public void OpenStoreForCoins()
    {
        AudioEffectsController.Instance.PlayClickEffect();
        AudioEffectsController.Instance.PlayWindowOpenEffect();
        _storeSubForm.Show();
        _storeSubForm.SetTabIndex(2);
    }
}
