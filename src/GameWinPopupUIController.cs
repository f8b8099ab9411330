/*
 * Fills the win popup with the mission number, gold stars and score, and binds its back, replay
 * and next buttons to actions supplied by the caller.
 */
using System;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class GameWinPopupUIController : ModalWindowUIController
{
    [SerializeField] private Sprite _starGold;
    [SerializeField] private TextMeshProUGUI _missionNumber;
    [SerializeField] private Image[] _stars;
    [SerializeField] private TextMeshProUGUI _score;

    [SerializeField] private Button _buttonBack;
    [SerializeField] private Button _buttonReplay;
    [SerializeField] private Button _buttonNext;

    public void SetContent(int missionNumber, int starsCount, int score)
    {
        _missionNumber.text = missionNumber.ToString();

        // Stars are only switched to gold, never reset. For example, starsCount 2 turns _stars[0]
        // and _stars[1] gold. A count above the array length throws IndexOutOfRangeException.
        for (int i = 0; i < starsCount; i++)
        {
            _stars[i].sprite = _starGold;
        }

        _score.text = score.ToString();
    }

    public void AddButtonCallbacs(Action onBack, Action onReplay, Action onNext)
    {
        // Each call adds another listener per button instead of replacing the old ones.
        _buttonBack.onClick.AddListener(() =>
            {
                onBack();
            }
        );

        _buttonReplay.onClick.AddListener(() =>
            {
                onReplay();
            }
        );

        _buttonNext.onClick.AddListener(() =>
            {
                onNext();
            }
        );
    }
}
