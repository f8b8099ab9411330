/*
 * Reports a mission win to the MissionController singleton the first time something enters the
 * finish trigger. The _active flag makes later entries do nothing.
 */
using UnityEngine;

public class MissionFinish : MonoBehaviour
{
    [SerializeField]
    protected Collider2DEvents _collider = default;
    private bool _active;


    private void Awake()
    {
        _active = true;
        _collider.OnTriggerEnter2DEvent += OnFinishHandler;
    }

    private void OnFinishHandler(Collider2D obj)
    {
        if (_active == false)
        {
            return;
        }

        _active = false;

        MissionController.Instance.CompleteMissionWin();
    }
}
