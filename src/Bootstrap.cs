using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Startup scene: fills a 0 to 100 bar while saved data loads, then switches to the home scene.
/// </summary>
public class Bootstrap : MonoBehaviour 
{
    [SerializeField]
    private ScoreIndicator2 _loaderIndicator;

    private float _nextLoadingValue;

    private void Awake ()
    {
        _loaderIndicator.MaxValue = 100;
        _loaderIndicator.SetValue(0);
    }

    private void Start()
    {
        StartCoroutine(ChangingLoadingIndicator());

        // The bar creeps toward a target that each load callback raises: 10, then 50, 75 and 100.
        _nextLoadingValue = 10f;
        PlayerStatistic.Instance.Load(() =>
        {
            _nextLoadingValue = 50f;
        });

        // The three loads start together, so if a later callback fires first an earlier one can
        // lower the target again.
        GameSettings.Load(() =>
        {
            _nextLoadingValue = 75f;
        });

        StoreSettings.Load(() =>
        {
            _nextLoadingValue = 100f;
        });
    }

    private IEnumerator ChangingLoadingIndicator()
    {
        while (_loaderIndicator.Value < _loaderIndicator.MaxValue)
        {
            // Steps only when the value differs from the target, by one unit at a time; at a 5 ms
            // wait per step a full 0 to 100 run takes at least half a second.
            if (_nextLoadingValue == _loaderIndicator.Value)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }

            _loaderIndicator.SetValue(_loaderIndicator.Value + 1);
            yield return new WaitForSeconds(0.005f);
        }

        // The home scene loads only after the bar reaches MaxValue, which needs the store callback
        // to have set the target to 100.
        SceneManager.LoadScene(ScenesMap.HOME);
    }
}
