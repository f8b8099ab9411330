/*
 * Modal window controller that can switch on its inherited close button on demand.
 */
using UnityEngine;

public class CartoonSubFormUIController : ModalWindowUIController
{
    public void ActivateButtonClose()
    {
        _buttonClose.gameObject.SetActive(true);
    }
}
