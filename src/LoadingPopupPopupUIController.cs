/*
 * Controller with no members of its own, so only the inherited close-button wiring applies.
 */
using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class LoadingPopupPopupUIController : ModalWindowUIController
{

}
