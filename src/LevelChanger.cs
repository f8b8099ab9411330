/*
 * Asks MissionController to change level whenever the watched collider reports a trigger enter.
 * The subscription is made in Awake and stays in place, and _active only blocks triggers that
 * arrive before the first OnEnable.
 */
using UnityEngine;

public class LevelChanger : MonoBehaviour
{
    [SerializeField]
    private Collider2DEvents _collider;

    private bool _active;

    void Awake()
    {
        _collider.OnTriggerEnter2DEvent+=OnLevelChangeHandler;
    }

    private void OnEnable()
    {
        _active = true;
    }

    private void OnLevelChangeHandler(Collider2D obj)
    {
        if (!_active)
            return;

        MissionController.Instance.ChangeLevel();
    }
}
