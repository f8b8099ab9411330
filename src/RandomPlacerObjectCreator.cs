/*
 * Repeatedly instantiates random prefabs as children of this object. The first comes after 0 to
 * max seconds, later ones after min to max seconds, and each coroutine starts the next after
 * CreatePlacer. Subclasses override CreatePlacer to choose and position the instance held in
 * placerObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomPlacerObjectCreator : MonoBehaviour {

    #region Fields

    [SerializeField]
    private int _minTimeDelayInSec;
    [SerializeField]
    private int _maxTimeDelayInSec;
    [SerializeField]
    protected GameObject[] _prefabObject;

    protected GameObject placerObject;

    #endregion


    #region Methods

    private void Awake () {
        // With an empty prefab array the loop never starts, so CreatePlacer never indexes an empty
        // array.
        if(_prefabObject.Length != 0)
        {
            StartCoroutine(WaitingNextGeneration(0, _maxTimeDelayInSec));
        }
        
    }

    private void WaitNextGeneration () {
        StartCoroutine(WaitingNextGeneration(_minTimeDelayInSec, _maxTimeDelayInSec));
    }

    private IEnumerator WaitingNextGeneration (int _minTimeDalay, int _maxTimeDalay) {

        // The int overload excludes the maximum, so 2 and 5 give waits of 2, 3 or 4 seconds. When
        // min equals max, Unity returns min.
        float timeDalay = UnityEngine.Random.Range(_minTimeDalay, _maxTimeDalay);
        yield return new WaitForSeconds(timeDalay);

        CreatePlacer();

        WaitNextGeneration();
    }

    protected virtual void CreatePlacer () {
        placerObject = Instantiate(_prefabObject[UnityEngine.Random.Range(0, _prefabObject.Length)]);
        placerObject.transform.parent = gameObject.transform;
    }

    #endregion
}
