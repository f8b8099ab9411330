using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Startup scene: fills a 0 to 100 bar while saved data loads, then switches to the home scene.
/// </summary>
public class Bootstrap : MonoBehaviour 
{
    [SerializeField]
    private ImageScoreIndicator _loaderIndicator;

    private float _nextLoadingValue;

    private void Awake ()
    {
        _loaderIndicator.MaxValue = 100;
        _loaderIndicator.SetValue(0);
    }

    private void Start()
    {
        StartCoroutine(ChangingLoadingIndicator());

        // The bar creeps toward a target that each load callback raises by its share: 10, then 50,
        // 75 and 100.
        _nextLoadingValue = 10f;
        PlayerStatistic.Instance.Load(() =>
        {
            _nextLoadingValue += 40f;
        });

        // The three loads start together; adding shares lets the callbacks come in any order and
        // still reach 100 only when all three are done.
        GameSettings.Load(() =>
        {
            _nextLoadingValue += 25f;
        });

        StoreSettings.Load(() =>
        {
            _nextLoadingValue += 25f;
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

        // The home scene loads only after the bar reaches MaxValue, which needs all three load
        // callbacks to have raised the target to 100.
        SceneManager.LoadScene(ScenesMap.HOME);
    }
}
