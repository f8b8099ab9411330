/*
 * Plays the game's sound effects and music through a pool of AudioSource components created in
 * Awake and reached through the static Instance. GetSource binds a pooled source to a clip name
 * the first time that clip is requested and returns the same source afterwards, so each clip keeps
 * its own source, which later calls reconfigure and replay. The public methods pick a clip, often
 * from the current level or scene name, then set loop and volume on its source; most of them
 * return at once while the shared mute flag is set. Coroutines fade the level music around the
 * game-over and finish clips and fade the EnemiesFugitives loop in and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioEffectsController : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so the controller that ran Awake most recently is the one other classes call.
    /// </summary>
    public static AudioEffectsController Instance { get; private set; }

    [SerializeField]
    private AudioClip _audioClipHomeSceneMusic;
    [SerializeField]
    private AudioClip _audioClipSnowMusic;
    [SerializeField]
    private AudioClip _audioClipDayMusic;
    [SerializeField]
    private AudioClip _audioClipEveningMusic;

    [SerializeField]
    private AudioClip _audioClipRun;
    [SerializeField]
    private AudioClip _audioClipRunRocket;
    [SerializeField]
    private AudioClip _audioClipRunRollers;
    [SerializeField]
    private AudioClip _audioClipRunScooter;
    [SerializeField]
    private AudioClip _audioClipRunSkate;
    [SerializeField]
    private AudioClip[] _audioClipNightMusic;
    [SerializeField]
    private AudioClip _audioClipJump;
    [SerializeField]
    private AudioClip _audioClipLanding;
    [SerializeField]
    private AudioClip _audioClipTakeWaterDrop;
    [SerializeField]
    private AudioClip _audioClipTakeCoin;
    [SerializeField]
    private AudioClip _audioClipLoss;
    [SerializeField]
    private AudioClip _audioClipGameOver;
    [SerializeField]
    private AudioClip _audioClipFinish;
    [SerializeField]
    private AudioClip _audioClipTakeSkills;
    [SerializeField]
    private AudioClip _audioClipClick;
    [SerializeField]
    private AudioClip _audioClipWindowOpen;
    [SerializeField]
    private AudioClip _audioClipWindowClose;
    [SerializeField]
    private AudioClip _audioClipPurchase;
    [SerializeField]
    private AudioClip _audioClipCountdown;
    [SerializeField]
    private AudioClip _audioClipBirdFly;
    [SerializeField]
    private AudioClip _audioClipLevelUp;
    [SerializeField]
    private AudioClip _audioClipBicycleLoop;
    [SerializeField]
    private AudioClip _audioClipHelicopterleLoop;
    [SerializeField]
    private AudioClip _audioClipSnowmobileleLoop;
    /// <summary>
    /// Level music clip last chosen by PlayLevelMusic; GameOver, CompleteMissionWin, OffMusic and
    /// OnMusic act on its source.
    /// </summary>
    private AudioClip _audioClipLevelsMusic = new AudioClip();
    /// <summary>
    /// Run clip last chosen by PlayRunEffect; PlayJumpEffect and StopRunEffects pause its source.
    /// </summary>
    private AudioClip _audioClipRuns = new AudioClip();
    /// <summary>
    /// Loop last chosen by PlayEnemiesFugitivesStartEffect, reused by the end and stop methods.
    /// </summary>
    private AudioClip _audioClipEnemiesFugitives = new AudioClip();

    /// <summary>
    /// Inactive pooled sources not yet tied to a clip; GetSource takes them from the front.
    /// </summary>
    private List<AudioSource> _freeSources = new List<AudioSource>();
    /// <summary>
    /// Maps a clip name to its bound source. A binding is never released, so two clips with the
    /// same name share one source.
    /// </summary>
    private Dictionary<string, AudioSource> _sources = new Dictionary<string, AudioSource>();

    /// <summary>
    /// Birds started minus birds stopped; only the step from 0 to 1 starts the loop, and only the
    /// step back to 0 stops it.
    /// </summary>
    private int _birdNumbers;
    private bool _muteAudio;
    /// <summary>
    /// Sources that SetMute(true) stopped while they were playing, so unmuting can restart just
    /// those.
    /// </summary>
    private List<AudioSource> _sourcesStoppedByMute = new List<AudioSource>();
    /// <summary>
    /// Handle of the last fade-out started, kept so a new start can cancel it.
    /// </summary>
    private Coroutine _enemiesFugitivesEnd;

    private void Awake()
    {
        Instance = this;
        PreLoadSources();
    }

    public void PreLoadSources()
    {
        // With thirty sources, at most thirty distinct clip names can be bound over the
        // controller's lifetime.
        var sourcesCount = 30;
        for (int i = 0; i < sourcesCount; i++)
        {
            GameObject gameObjectSource = new GameObject("source");
            gameObjectSource.transform.parent = transform;
            // Stays inactive until GetSource binds it to a clip.
            gameObjectSource.SetActive(false);
            AudioSource source = gameObjectSource.AddComponent<AudioSource>();
            _freeSources.Add(source);
        }
    }

    /// <summary>
    /// On the first request for a clip name, takes the front free source, activates it, assigns the
    /// clip and records the binding; later requests return that source. Callers set loop and volume
    /// themselves, and those settings stay on the source between calls.
    /// </summary>
    private AudioSource GetSource(AudioClip clip)
    {
        AudioSource source = null;

        if (!_sources.ContainsKey (clip.name) )
        {
            source = _freeSources[0];
			source.gameObject.SetActive(true);
            _freeSources.RemoveAt(0);
            source.clip = clip;
            _sources.Add(clip.name, source);
        }
        else
        {
			source = _sources[clip.name];
        }

        return source;

    }

    // Play StepJump - Аудио эффекты для Игровых Объектов
    public void PlayJumpEffect()
    {
        if(_muteAudio)
            return;
        // Pauses the current run loop so the jump plays alone, until the next PlayRunEffect call
        // plays the run clip again.
        var source = GetSource(_audioClipRuns);
        source.Pause();
        source = GetSource(_audioClipJump);
        source.loop = false;
        source.volume = 0.7f;
        source.Play();
    }
    public void PlayLandingEffect()
    {
        if(_muteAudio)
            return;
        
        var source = GetSource(_audioClipLanding);
        // A landing sound that is still playing is left to finish rather than restarted, so
        // landings in quick succession don't cut it off.
        if (source.isPlaying)
            return;
        source.loop = false;
        source.volume = 0.7f;
        source.Play();
    }

    public void PlayTakeWaterDropEffect()
    {
        if (_muteAudio)
            return;

        // No volume is set, so the source keeps the AudioSource default or the last volume
        // assigned to it.
        var source = GetSource(_audioClipTakeWaterDrop);
        source.loop = false;
        source.Play();
    }

    public void PlayTakeCoinEffect()
    {
        if (_muteAudio)
            return;

        var source = GetSource(_audioClipTakeCoin);
        source.loop = false;
        source.Play();
    }

    public void PlayRunEffect(Jim.Transfroms nameTransform)
    {
        if (_muteAudio)
            return;

        // A transform without a case keeps the previously chosen run clip.
        switch (nameTransform)
        {
            case Jim.Transfroms.Base:
                _audioClipRuns = _audioClipRun;
                break;
            case Jim.Transfroms.Rocket:
                _audioClipRuns = _audioClipRunRocket;
                break;
            case Jim.Transfroms.Rollers:
                _audioClipRuns = _audioClipRunRollers;
                break;
            case Jim.Transfroms.Scooter:
                _audioClipRuns = _audioClipRunScooter;
                break;
            case Jim.Transfroms.Skate:
                _audioClipRuns = _audioClipRunSkate;
                break;
        }

        var source = GetSource(_audioClipRuns);
        source.loop = true;
        source.volume = 0.7f;
        source.Play();
    }

    public void StopRunEffects()
    {
        if (_muteAudio)
            return;
        
        // Acts only on the run clip chosen last.
        var source = GetSource(_audioClipRuns);
        source.Pause();
    }

    public void PlayLossEffect()
    {
        if (_muteAudio)
            return;

        var source = GetSource(_audioClipLoss);
        source.loop = false;
        source.Play();
    }

    public void PlayGameOverEffect()
    {
        if (_muteAudio)
            return;

        // Runs as a coroutine, so the fades and the wait for the clip span several frames.
        StartCoroutine(Instance.GameOver());
    }

    private IEnumerator GameOver()
    {
        // Lowers the volume by 0.1 every 0.02 s of real time, so the fade also runs while
        // Time.timeScale is 0; from 0.5 this takes about five steps, roughly 0.1 s.
        var sourceMusic = GetSource(_audioClipLevelsMusic);
        while (sourceMusic.volume > 0.0f)
        {
            sourceMusic.volume = sourceMusic.volume - 0.1f;
            yield return new WaitForSecondsRealtime(0.02f);
        }

        var source = GetSource(_audioClipGameOver);
        source.Play();
        // Waits frame by frame until the game-over clip ends.
        while (source.isPlaying)
            yield return new WaitForEndOfFrame();

        // Raises the volume in 0.1 steps until it reaches at least 0.5, the volume PlayLevelMusic
        // sets.
        while (sourceMusic.volume < 0.5f)
        {
            sourceMusic.volume = sourceMusic.volume + 0.1f;
            yield return new WaitForSecondsRealtime(0.02f);
        }

    }

    public void PlayCompleteMissionWinEffect()
    {
        if (_muteAudio)
            return;

        StartCoroutine(Instance.CompleteMissionWin());
    }

    /// <summary>
    /// Same fade-out, play, wait and fade-in sequence as GameOver, using the finish clip.
    /// </summary>
    private IEnumerator CompleteMissionWin()
    {
        var sourceMusic = GetSource(_audioClipLevelsMusic);
        while (sourceMusic.volume > 0.0f)
        {
            sourceMusic.volume = sourceMusic.volume - 0.1f;
            yield return new WaitForSecondsRealtime(0.02f);
        }

        var source = GetSource(_audioClipFinish);
        source.Play();
        while (source.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }

        while (sourceMusic.volume < 0.5f)
        {
            sourceMusic.volume = sourceMusic.volume + 0.1f;
            yield return new WaitForSecondsRealtime(0.02f);
        }
    }

    // Play UI - Аудио эффекты интерфейса
    public void PlayTakeSkillsEffect()
    {
        if(_muteAudio)
            return;

        var source = GetSource(_audioClipTakeSkills);
        source.loop = false;
        source.Play();
    }

    public void PlayClickEffect()
    {
        if(_muteAudio)
            return;
        
        var source = GetSource(_audioClipClick);
        source.loop = false;
        source.Play();
    }

    public void PlayWindowOpenEffect()
    {
        if(_muteAudio) 
            return;
        
        var source = GetSource(_audioClipWindowOpen);
        source.loop = false;
        source.Play();
    }
    public void PlayWindowCloseEffect()
    {
        if(_muteAudio)
            return;
        
        var source = GetSource(_audioClipWindowClose);
        source.loop = false;
        source.Play();
    }

    public void PlayPurchaseEffect()
    {
        if(_muteAudio)
            return;
        
        var source = GetSource(_audioClipPurchase);
        source.loop = false;
        source.Play();
    }

    public void PlayCountdownEffect()
    {
        if(_muteAudio)
            return;
        
        var source = GetSource(_audioClipCountdown);
        source.loop = false;
        source.Play();
    }

    public void PlayLevelUpEffect()
    {
        if(_muteAudio)
            return;
        
        var source = GetSource(_audioClipLevelUp);
        source.loop = false;
        source.Play();
    }

    public void PlayBirdFlyEffect()
    {
        // Counted before the mute check, so birds that appear while muted still balance later
        // StopBirdFlyEffect calls.
        _birdNumbers++;
        if(_muteAudio)
            return;

        if (_birdNumbers == 1)
        {
            var source = GetSource(_audioClipBirdFly);
            source.loop = true;
            // Clears any mute left by MuteBirdFlyEffect.
            source.mute = false;
            source.Play();
        }
    }

    /// <summary>
    /// Counts birds while muted too; the last bird also keeps an unmute from restarting the loop.
    /// </summary>
    public void StopBirdFlyEffect()
    {
        _birdNumbers--;
        // With two birds, the first stop leaves the count at 1 and the loop keeps playing.
        if (_birdNumbers == 0)
        {
            var source = GetSource(_audioClipBirdFly);
            source.loop = true;
            source.Stop();
            _sourcesStoppedByMute.Remove(source);
        }
    }

    public void MuteBirdFlyEffect( bool value)
    {
        if(_muteAudio)
            return;
        
        var source = GetSource(_audioClipBirdFly);
        // Mute keeps the loop running silently, so unmuting brings it back in place instead of
        // restarting it.
        if (value)
        {
            source.mute = true;
        }
        else
        {
            source.mute = false;
        }
    }

    // PLay music - Аудио эффекты музыки
    public void PlayHomeSceneMusic()
    {
        if(_muteAudio)
            return;
            
        var source = GetSource(_audioClipHomeSceneMusic);
        source.loop = true;
        source.volume = 0.5f;
        source.Play();
    }

    public void PlayLevelMusic( Levels currentLevel )
    {
        if(_muteAudio)
            return;

        // A level without a case keeps the previously chosen music clip.
        switch (currentLevel)
        {
            case Levels.SNOW:
                _audioClipLevelsMusic = _audioClipSnowMusic;
                break;

            case Levels.DAY:
                _audioClipLevelsMusic = _audioClipDayMusic;
                break;

            case Levels.EVENING:
                _audioClipLevelsMusic = _audioClipEveningMusic;
                break;

            case Levels.NIGHT:
                // Random.Range with integers excludes its upper bound, so any index from 0 to
                // Length - 1 can be picked.
                _audioClipLevelsMusic = _audioClipNightMusic[ Random.Range(0, _audioClipNightMusic.Length)];
                break;
        }
        var source = GetSource(_audioClipLevelsMusic);
        source.loop = true;
        source.volume = 0.5f;
        source.Play();
    }

    public void PlayLevelMusic()
    {
        if(_muteAudio)
            return;
        
        string nameScene = SceneManager.GetActiveScene().name;
        
        // The checks run in order and the first matching substring wins; a scene name that
        // contains none of them keeps the previous clip.
        if (nameScene.Contains("Snow"))
        {
            _audioClipLevelsMusic = _audioClipSnowMusic;
        }
        else if (nameScene.Contains("Day"))
        {
            _audioClipLevelsMusic = _audioClipDayMusic;
        }
        else if (nameScene.Contains("Evening"))
        {
            _audioClipLevelsMusic = _audioClipEveningMusic;
        }
        else if (nameScene.Contains("Night"))
        {
            _audioClipLevelsMusic = _audioClipNightMusic[UnityEngine.Random.Range(0, _audioClipNightMusic.Length)];
        }
        
        var source = GetSource(_audioClipLevelsMusic);
        source.loop = true;
        source.volume = 0.5f;
        source.Play();
    }

    public void PlayEnemiesFugitivesStartEffect()
    {
        if (_muteAudio)
            return;
        
        string nameScene = SceneManager.GetActiveScene().name;

        // A scene name matching none of these, such as a Night scene, reuses the loop chosen last.
        if (nameScene.Contains("Snow"))
        {
            _audioClipEnemiesFugitives = _audioClipSnowmobileleLoop;
        }
        else if (nameScene.Contains("Day"))
        {
            _audioClipEnemiesFugitives = _audioClipBicycleLoop;
        }
        else if (nameScene.Contains("Evening"))
        {
            _audioClipEnemiesFugitives = _audioClipHelicopterleLoop;
        }

        // A fade-out still running would stop the restarted loop.
        if (_enemiesFugitivesEnd != null)
            StopCoroutine(_enemiesFugitivesEnd);
        StartCoroutine(EnemiesFugitivesStart(_audioClipEnemiesFugitives));
    }

    public void PlayEnemiesFugitivesEndEffect()
    {
        if (_muteAudio)
            return;

        if (_audioClipEnemiesFugitives != null)
            _enemiesFugitivesEnd = StartCoroutine(EnemiesFugitivesEnd(_audioClipEnemiesFugitives));
    }

    private IEnumerator EnemiesFugitivesStart(AudioClip audioClipValue)
    {
        var source = GetSource(audioClipValue);
        source.loop = true;
        source.volume = 0.0f;
        source.Play();

        // Raises the volume by 0.1 every 0.25 s of real time up to 0.5, which takes about 1.25 s.
        while (source.volume < 0.5f)
        {
            source.volume = source.volume + 0.1f;
            yield return new WaitForSecondsRealtime(0.25f);
        }
    }

    private IEnumerator EnemiesFugitivesEnd(AudioClip audioClipValue)
    {
        var source = GetSource(audioClipValue);
        // Lowers the volume by 0.1 every 0.3 s (about 1.5 s from 0.5) and then stops the source.
        while (source.volume > 0.0f)
        {
            source.volume = source.volume - 0.1f;
            yield return new WaitForSecondsRealtime(0.300f);
        }
        source.Stop();
    }

    public void StopEnemiesFugitives( bool value )
    {
        if (_muteAudio)
            return;
        
        if (_audioClipEnemiesFugitives != null)
        {
            var source = GetSource(_audioClipEnemiesFugitives);
            // true stops the loop; false plays it again at the volume it last had.
            if(value)
                source.Stop();
            else
                source.Play();
        }
    }

    /// <summary>
    /// Muting stops every playing source; unmuting restarts only the looping ones among them, since
    /// one-shot effects should not replay.
    /// </summary>
    public void SetMute(bool value)
    {
        _muteAudio = value;
        foreach (var source in _sources.Values)
        {
            if (_muteAudio)
            {
                if (source.isPlaying)
                {
                    source.Stop();
                    _sourcesStoppedByMute.Add(source);
                }
            }
            else
            {
                // Remove returns true only for sources that the earlier mute stopped, so sources
                // that were idle before muting stay idle.
                if (_sourcesStoppedByMute.Remove(source) && source.loop)
                    source.Play();
            }
        }
    }

    public void OffMusic()
    {
        if (_muteAudio)
            return;

        // Stops the current level music; OnMusic plays it again from the beginning.
        var source = GetSource(_audioClipLevelsMusic);
        source.Stop();
    }

    public void OnMusic()
    {
        if (_muteAudio)
            return;

        var source = GetSource(_audioClipLevelsMusic);
        source.Play();
    }
}
