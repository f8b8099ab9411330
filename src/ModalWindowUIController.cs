/*
 * Base controller for modal window prefabs. On Awake it makes the optional close button close the
 * window passed to Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalWindowUIController : MonoBehaviour 
{
    [SerializeField] protected Button _buttonClose;
    protected ModalWindow _modalWindow;

    protected void Awake()
    {
        InitButtonClose();
    }

    public void Init(ModalWindow modalWindow)
    {
        _modalWindow = modalWindow;
    }

    protected void InitButtonClose()
    {
        // Prefabs without a close button skip the wiring.
        if (_buttonClose == null)
        {
            return;
        }

        _buttonClose.onClick.AddListener(() =>
            {
                // _modalWindow is read when the button is clicked, so Init must have run before
                // the first click.
                _modalWindow.Close();
            }
        );
    }
}
