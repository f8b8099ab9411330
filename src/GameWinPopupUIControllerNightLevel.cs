/*
 * Same content filling and button wiring as GameWinPopupUIController, written as a separate class
 * that derives only from ModalWindowUIController.
 */
using System;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class GameWinPopupUIControllerNightLevel : ModalWindowUIController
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

        // Stars are only switched to gold, never reset. For example, starsCount 3 golds indices 0
        // to 2. A count above _stars.Length throws IndexOutOfRangeException.
        for (int i = 0; i < starsCount; i++)
        {
            _stars[i].sprite = _starGold;
        }

        _score.text = score.ToString();
    }

    public void AddButtonCallbacs(Action onBack, Action onReplay, Action onNext)
    {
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
