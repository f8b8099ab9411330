/*
 * Holds one leaderboard row's image, name, score and current-user flag, and pushes them into the
 * controller on Awake. Because of ExecuteInEditMode, Awake also runs in the editor, so the row
 * shows its values there too. The current-user flag picks the highlighted board sprite and name
 * colour.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LeaderboardPlayerInformation : MonoBehaviour
{
    [SerializeField]
    private bool _currentUser;

    [SerializeField]
    private Sprite _playerImage;
    [SerializeField]
    private string _playerName;
    [SerializeField]
    private int _playerScore;

    [Space(10)]
    [SerializeField]
    private LeaderboardPlayerInformationController _playerInformationController;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {

        _playerInformationController.SetPlayerImage(_playerImage);
        _playerInformationController.SetPlayerName(_playerName);
        _playerInformationController.SetPlayerScore(_playerScore);
        _playerInformationController.SetPlayerImageBoard(_currentUser);
    }

}
