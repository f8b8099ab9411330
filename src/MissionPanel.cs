/*
 * Shows a mission tile in its open or locked look, based on the _isActive flag inherited from
 * MissionObject. Open enables the active image, play button, score board and lobby effect; locked
 * enables the inactive image and the lock. ExecuteInEditMode makes Awake refresh the look in the
 * editor too.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class MissionPanel : MissionObject
{
    [SerializeField]
    public Image _activeTexture;
    [SerializeField]
    public Image _inactiveTexture;
    [SerializeField]
    public GameObject _scoreBoardGO;
    [SerializeField]
    public GameObject _playButtonGO;
    [SerializeField]
    public GameObject _lockGO;
    [SerializeField]
    private GameObject _animationLevelLobbyEffect;
    [SerializeField]
    public TextMeshProUGUI _scoreText;
    [SerializeField]
    public Button _playButton;

    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    /// <summary>
    /// Calling base first sets the flag that Init then reads.
    /// </summary>
    public override void SetActive(bool value)
    {
        base.SetActive(value);
        Init();
    }

    public bool GetActive()
    {
        return _isActive;
    }

    private void Init()
    {
        // Any unassigned reference skips the whole refresh, for example on a panel still being
        // wired in the editor.
        if (_activeTexture == null ||
            _inactiveTexture == null ||
            _scoreBoardGO == null ||
            _playButtonGO == null ||
            _lockGO == null ||
            _animationLevelLobbyEffect == null)
        {
            return;
        }

        _activeTexture.enabled = _isActive;
        _inactiveTexture.enabled = !_isActive;

        _animationLevelLobbyEffect.SetActive(_isActive);
        _playButtonGO.SetActive(_isActive);
        _scoreBoardGO.SetActive(_isActive);
        _lockGO.SetActive(!_isActive);
    }

    public void SetScore(float score)
    {
        // float.ToString follows the current culture, so 12.5 may appear as "12.5" or "12,5".
        _scoreText.text = score.ToString();
    }

    /// <summary>
    /// Replaces the action set before, so a panel set up again still runs one action per click.
    /// </summary>
    public void SetButtonAction(UnityEngine.Events.UnityAction action)
    {
        _playButton.onClick.RemoveAllListeners();
        _playButton.onClick.AddListener(action);
    }
}
