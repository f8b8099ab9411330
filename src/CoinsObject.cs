/*
 * Coin pickup: during play it listens for trigger entries on its body collider, and when a
 * CreatureObject enters it hides itself and adds its coin amount to the mission total. A
 * disposable coin also records its id in the player statistics.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CoinsObject : MonoBehaviour
{
    [SerializeField]
    private int _coins;

    [SerializeField]
    private Collider2DEvents _bodyCollider;

    [SerializeField]
    private bool _disposable;

    [SerializeField]
    private string _disposableId;

    public string DisposableId
    {
        get { return _disposableId; }
        set { _disposableId = value; }
    }

    void Awake()
    {
        // Skipped in the editor, where ExecuteInEditMode would otherwise also run this Awake and
        // attach the handler.
        if (!Application.isPlaying)
        {
            return;
        }

        _bodyCollider.OnTriggerEnter2DEvent += OnBodyColliderHandler;

        _bodyCollider.enabled = true;
    }

    private void OnBodyColliderHandler(Collider2D collider)
    {
        CreatureObject creature = collider.GetComponent<CreatureObject>();

        if (creature == null)
        {
            return;
        }

        if (_disposable)
        {
            PlayerStatistic.Instance.Data.CollectedDisposableCoins.Add(_disposableId);
        }

        gameObject.SetActive(false);

        MissionController.Instance.IncreaseCoinsAmount(_coins);
    }
}
