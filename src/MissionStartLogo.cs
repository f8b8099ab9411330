using System;
using UnityEngine;

public class MissionStartLogo : MonoBehaviour
{
    [SerializeField]
    private GameObject _logoLevelDay;
    [SerializeField]
    private GameObject _logoLevelEvening;
    [SerializeField]
    private GameObject _logoLevelNight;
    [SerializeField]
    private GameObject _logoLevelSnow;

    /// <summary>
    /// Missions 1 to 6 show snow, 7 to 12 day, 13 to 18 evening, 19 to 24 night; anything above 24
    /// shows nothing. onSuccess, if given, is invoked once the logo is shown.
    /// </summary>
    public void BeginShowingStartLogo(int missionIndex, Action onSuccess)
    {
        if ( missionIndex <= 6 )
        {
            _logoLevelSnow.SetActive(true);
        }

        else if( missionIndex <= 12 )
        {
            _logoLevelDay.SetActive(true);
        }
        else if( missionIndex <= 18 )
        {
            _logoLevelEvening.SetActive(true);
        }
        else if( missionIndex <= 24)
        {
            _logoLevelNight.SetActive(true);
        }

        if (onSuccess != null)
        {
            onSuccess();
        }
    }
}
