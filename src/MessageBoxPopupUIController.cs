/*
 * Fills the message box title and description and attaches actions to its continue button.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxPopupUIController : ModalWindowUIController
{
    [SerializeField] private TextMeshProUGUI _title;
    [SerializeField] private TextMeshProUGUI _description;
    [SerializeField] private Button _buttonContinue;

    public void SetContent(string title, string description)
    {
        _title.text = title;
        _description.text = description;
    }
    public void AddButtonCallbac(Action onContinue)
    {
        // Listeners accumulate: nothing here removes them, so two calls run both actions on one
        // click.
        _buttonContinue.onClick.AddListener(() => onContinue());
    }
}
