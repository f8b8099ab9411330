/*
 * Spawns random coin prefabs from ObjectsPool for as long as the object lives. Each coroutine
 * waits, places one coin at this object's x on one of five platform heights, and then starts the
 * next coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomCoinsCreatorController : MonoBehaviour {

    #region Fields

    [SerializeField]
    private int _minTimeDelayInMs;
    [SerializeField]
    private int _maxTimeDelayInMs;
    [SerializeField]
    private GameObject[] _coinsPrefab;

    #endregion


    #region Methods

    private void Awake () {
        StartCoroutine(WaitingNextGeneration(_minTimeDelayInMs, _maxTimeDelayInMs));
    }

    private void WaitNextGeneration () {
        StartCoroutine(WaitingNextGeneration(_minTimeDelayInMs, _maxTimeDelayInMs));
    }

    private IEnumerator WaitingNextGeneration (int _minTimeDelay, int _maxTimeDelay) {

        // The int overload of Random.Range excludes the maximum, so 100 and 200 give whole values
        // from 100 to 199.
        float timeDalay = UnityEngine.Random.Range(_minTimeDelay, _maxTimeDelay);
        // The delay is divided by 100, so a field value of 150 waits 1.5 seconds.
        yield return new WaitForSeconds(timeDalay / 100f);

        GameObject coin = ObjectsPool.Pop(_coinsPrefab[UnityEngine.Random.Range(0, _coinsPrefab.Length)]);
        // Values 1 to 5; each is multiplied by PlatformHeight to set the coin's y.
        int positionYCoin = UnityEngine.Random.Range(1, 6);
        coin.transform.position = new Vector2(gameObject.transform.position.x, positionYCoin * GameSettings.Instance.PlatformHeight);

        WaitNextGeneration();
    }

    #endregion
}
