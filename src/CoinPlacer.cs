/*
 * A coin placeholder whose coin can be collected once. If its disposable id is already among the
 * collected ids, the placeholder destroys itself and spawns nothing. Otherwise the base class
 * spawns the coin, and the id is handed to the coin's CoinsObject.
 */
using System;
using UnityEngine;

public class CoinPlacer : Placer {

    #region Fields

    [SerializeField]
    private string _disposableId;

    #endregion Fields


    #region Properties

    public string DisposableId {
        set {
            _disposableId = value;
        }
    }

    #endregion Properties

    #region Methods

    public override void ConvertToGameObject () {
        // An empty id means the coin is not disposable, so it always spawns.
        if (String.IsNullOrEmpty(_disposableId) == false && PlayerStatistic.Instance.Data.CollectedDisposableCoins.Contains(_disposableId) == true) {
            DestroyThisGameObject();
            return;
        }
        base.ConvertToGameObject();
    }

    protected override GameObject CreateGameObject (GameObject prefab) {
        GameObject createdGameObject = base.CreateGameObject(prefab);
        createdGameObject.GetComponent<CoinsObject>().DisposableId = _disposableId;
        return createdGameObject;
    }

    #endregion Methods
}
