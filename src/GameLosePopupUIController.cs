/*
 * Binds the lose popup's back, reclame and replay buttons to actions supplied by the caller.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class GameLosePopupUIController : ModalWindowUIController
{
    [SerializeField] private Button _buttonBack;
    [SerializeField] private Button _buttonReclame;
    [SerializeField] private Button _buttonReplay;

    /// <summary>
    /// Listeners are added and never replaced, so each call stacks another set. A null action
    /// throws only when its button is clicked.
    /// </summary>
    public void AddButtonCallbacs(Action onBack, Action onReclame, Action onReplay)
    {
        _buttonBack.onClick.AddListener(() =>
            {
                onBack();
            }
        );

        _buttonReclame.onClick.AddListener(() =>
            {
                onReclame();
            }
        );

        _buttonReplay.onClick.AddListener(() =>
            {
                onReplay();
            }
        );
    }
}
