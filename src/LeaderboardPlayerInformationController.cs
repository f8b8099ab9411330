/*
 * Applies a leaderboard row's sprite, name, score and highlight to its UI image and text elements.
 * Each setter is independent, so callers may update one field without touching the others.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardPlayerInformationController : MonoBehaviour
{
    [SerializeField]
    private Color _currentPlayerNameColor;
    [SerializeField]
    private Image _playerImage;
    [SerializeField]
    private Image _playerImageBoard;

    [SerializeField]
    private Sprite _currentPlayerBoard;
    [SerializeField]
    private Sprite _otherPlayerBoard;

    [SerializeField]
    private TextMeshProUGUI _playerName;
    [SerializeField]
    private TextMeshProUGUI _playerScore;

    public void SetPlayerImage(Sprite image)
    {
        _playerImage.sprite = image;
    }

    /// <summary>
    /// The current player gets the current board sprite and the configured name colour. Any other
    /// player gets the other board sprite and white, which also resets a row that was highlighted
    /// before.
    /// </summary>
    public void SetPlayerImageBoard(bool currentPlayerBoard)
    {
        if (currentPlayerBoard)
        {
            _playerImageBoard.sprite = _currentPlayerBoard;
            _playerName.color = _currentPlayerNameColor;
        }
        else
        {
            _playerImageBoard.sprite = _otherPlayerBoard;
            _playerName.color = Color.white;
        }
    }

    public void SetPlayerName(string name)
    {
        _playerName.text = name;
    }

    /// <summary>
    /// The score is written as plain integer text, so 1500 shows as "1500" with no grouping.
    /// </summary>
    public void SetPlayerScore(int score)
    {
        _playerScore.text = score.ToString();
    }

}
