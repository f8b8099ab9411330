/*
 * A global pause switch reached through Instance, which the latest Awake sets. Pausing sets
 * Time.timeScale to 0 and unpausing sets it to 1. This stops scaled-time motion, physics and
 * WaitForSeconds coroutines while paused.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {

    #region Fields

    [SerializeField]
    protected bool _isPause;

    #endregion Fields


    #region Properties

    public static PauseController Instance {
        get;
        private set;
    }

    public bool IsPause {
        get {
            return _isPause;
        }
    }

    #endregion Properties


    #region Methods

    private void Awake () {
        Instance = this;
    }

    public void SetPause (bool value) {
        _isPause = value;
        if(value == false)
        {
            Logger.Log("Unpaused");
            Time.timeScale = 1;
        }
        else
        {
            Logger.Log("Paused");
            Time.timeScale = 0;
        }
        
    }

    /// <summary>
    /// Toggles the state: each call flips pause on or off through SetPause.
    /// </summary>
    public void Pause () {
        if (_isPause == false) {
            SetPause(true);
        }
        else {
            SetPause(false);
        }
    }

    #endregion Methods
}
