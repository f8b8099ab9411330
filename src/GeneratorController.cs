using System.Collections;
using UnityEngine;

/// <summary>
/// Spaces out generations: after each one, the next is allowed only once a random whole number of
/// seconds has passed.
/// </summary>
public class GeneratorController : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private int _minTimeDelayInSec;
    [SerializeField]
    private int _maxTimeDelayInSec;

    private bool _isWaiting;

    #endregion Fields


    #region Methods

    public bool IsAvailableGeneration()
    {
        return !_isWaiting;
    }

    public void WaitNextGeneration()
    {
        StartCoroutine(WaitingNextGeneration());
    }

    /// <summary>
    /// Int Range excludes the max: min 2, max 5 waits 2, 3 or 4 seconds.
    /// </summary>
    private IEnumerator WaitingNextGeneration()
    {
        _isWaiting = true;

        float timeDelay = UnityEngine.Random.Range(_minTimeDelayInSec, _maxTimeDelayInSec);
        yield return new WaitForSeconds(timeDelay);

        _isWaiting = false;
    }

    #endregion Methods
}
