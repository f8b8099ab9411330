using TMPro;
using UnityEngine;

/// <summary>
/// Keeps distance signs ahead of Jim: one every _metersBetweenSigns, reading the whole metres Jim
/// will have travelled when he reaches it.
/// </summary>
public class SignsDistanceTraveledController : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private GameObject _signPrefab;
    [SerializeField]
    private int _metersBetweenSigns;
    [SerializeField]
    private float _distanceAhead;
    [SerializeField]
    private float _signHeight;

    private Transform _jim;
    private float _jimStartPosition;
    private int _nextSignMeters;

    #endregion Fields


    #region Methods

    public void Init(Transform jim)
    {
        _jim = jim;
        _jimStartPosition = jim.position.x;
        _nextSignMeters = _metersBetweenSigns;
    }

    /// <summary>
    /// Counts as Jim.DistanceTraveled does (x less the start's x), so the sign for n metres stands
    /// at x = start + n.
    /// </summary>
    private void Update()
    {
        if (_jim == null)
        {
            return;
        }

        float signPosition = _jimStartPosition + _nextSignMeters;
        while (signPosition <= _jim.position.x + _distanceAhead)
        {
            GameObject sign = ObjectsPool.Pop(_signPrefab, new Vector3(signPosition, _signHeight, 0f));
            sign.GetComponentInChildren<TextMeshProUGUI>().text = _nextSignMeters.ToString();

            _nextSignMeters += _metersBetweenSigns;
            signPosition = _jimStartPosition + _nextSignMeters;
        }
    }

    #endregion Methods
}
