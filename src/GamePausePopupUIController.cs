/*
 * Binds the pause popup's back and replay buttons to actions supplied by the caller.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class GamePausePopupUIController : ModalWindowUIController
{
    [SerializeField] private Button _buttonBack;
    [SerializeField] private Button _buttonReplay;

    /// <summary>
    /// Each call adds one more listener per button, so calling this twice runs each action twice
    /// per click.
    /// </summary>
    public void AddButtonCallbacs(Action onBack, Action onReplay)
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
    }
}
