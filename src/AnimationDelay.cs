/*
 * Fires the PlayAnimation trigger on the animator again and again at random delays. Awake
 * schedules the first play, and each play schedules the next within the serialized range.
 */
using System.Collections;
using UnityEngine;

public class AnimationDelay : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    [SerializeField] private int _minTimeDalayInSec;
    [SerializeField] private int _maxTimeDalayInSec;

    private void Awake()
    {
        Time.timeScale = 1;
        StartCoroutine(Delay(0, 5));
    }

    private void OnDisable()
    {
        // Awake runs once, so enabling the object again does not restart the chain.
        StopAllCoroutines();
    }

    private void StartAnimation()
    {
        _animator.SetTrigger("PlayAnimation");
        StartCoroutine(Delay(_minTimeDalayInSec, _maxTimeDalayInSec));
    }

    private IEnumerator Delay(int _minTimeDalay, int _maxTimeDalay)
    {
        // The int overload excludes the maximum, so Delay(0, 5) waits 0 to 4 whole seconds.
        float timeDalay = Random.Range(_minTimeDalay, _maxTimeDalay);
        yield return new WaitForSeconds(timeDalay);
        StartAnimation();
    }
}
