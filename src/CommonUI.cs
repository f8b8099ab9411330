/*
 * Shows sub-forms and popups in two separate containers, each with its own ModalWindowsManager and
 * its own lazily made blur panel. Showing a window hands it to its manager, subscribes the
 * matching close method to its OnClose event, and, if the window asks for blur, makes the blur
 * once and repositions it. Closing hides the window and repositions the blur again. Awake
 * publishes Instance and builds both managers, so every call here needs Awake to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonUI : MonoBehaviour
{
    [SerializeField]
    private GameObject _panelBlurPrefab;

    [SerializeField]
    private Transform _panelSubSceneContainer;

    [SerializeField]
    private Transform _panelPopupContainer;

    private GameObject _panelBlurForSubScene;
    private GameObject _panelBlurForPopup;
    private ModalWindowsManager _subFormsManager;
    private ModalWindowsManager _popupsManager;
    private LoadingPopup _loadingManager;

    public static CommonUI Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        _subFormsManager = new ModalWindowsManager(_panelSubSceneContainer);
        _popupsManager = new ModalWindowsManager(_panelPopupContainer);
    }

    #region BlurPanel for forms
    /// <summary>
    /// Taking the field by ref lets one method fill either blur field. The blur is made once per
    /// container and starts inactive, so ShowPanelBlurFor alone decides when it shows. Passing
    /// false to SetParent keeps the prefab's local layout.
    /// </summary>
    private void InitPanelBlurFor(ref GameObject panelBlur, Transform parentContainer)
    {
        if (panelBlur != null)
        {
            return;
        }

        panelBlur = Instantiate(_panelBlurPrefab);

        panelBlur.SetActive(false);
        panelBlur.transform.SetParent(parentContainer, false);
    }

    /// <summary>
    /// Hides the blur, then walks windows from top down; each visible blurring window moves the
    /// blur to its index, so the last match, the lowest such window, sets the final position. With
    /// no blur made yet, no blurring window was shown, so there is nothing to place.
    /// </summary>
    private void ShowPanelBlurFor(ref GameObject panelBlur, ref ModalWindowsManager manager)
    {
        if (panelBlur == null)
        {
            return;
        }

        panelBlur.SetActive(false);

        for (int i = manager.ModalWindows.Count - 1; i >= 0; i--)
        {
            if (manager.ModalWindows[i].GameObject.activeSelf && 
                manager.ModalWindows[i].UseBlurOverlay)
            {
                panelBlur.SetActive(true);
                panelBlur.transform.SetSiblingIndex(i);
            }
        }
    }
    #endregion

    #region SubForm
    public void LoadHiddenSubForm(ModalWindow modalWindow)
    {
        _subFormsManager.LoadHidden(modalWindow);
    }

    public void ShowSubForm(SubForm subForm)
    {
        _subFormsManager.Show(subForm);

        // Removing before adding leaves exactly one subscription, so showing the same form again
        // doesn't run CloseSubForm twice on one close.
        subForm.OnClose -= CloseSubForm;
        subForm.OnClose += CloseSubForm;

        // A form without blur skips this, so the blur stays wherever earlier windows put it.
        if (subForm.UseBlurOverlay)
        {
            InitPanelBlurFor(ref _panelBlurForSubScene, _panelSubSceneContainer);
            ShowPanelBlurFor(ref _panelBlurForSubScene, ref _subFormsManager);
        }
    }

    /// <summary>
    /// Reached through OnClose. The blur is recomputed because the closed window may be the one it
    /// sat under.
    /// </summary>
    public void CloseSubForm(ModalWindow subForm)
    {
        _subFormsManager.Hide(subForm);
        ShowPanelBlurFor(ref _panelBlurForSubScene, ref _subFormsManager);
    }
    #endregion

    #region Popup
    public void LoadHiddenPopup(ModalWindow modalWindow)
    {
        _popupsManager.LoadHidden(modalWindow);
    }

    public void ShowPopup(Popup popup)
    {
        _popupsManager.Show(popup);

        popup.OnClose -= ClosePopup;
        popup.OnClose += ClosePopup;

        if (popup.UseBlurOverlay)
        {
            InitPanelBlurFor(ref _panelBlurForPopup, _panelPopupContainer);
            ShowPanelBlurFor(ref _panelBlurForPopup, ref _popupsManager);
        }
    }

    public void ClosePopup(ModalWindow popup)
    {
        _popupsManager.Hide(popup);
        ShowPanelBlurFor(ref _panelBlurForPopup, ref _popupsManager);
    }
    #endregion

    #region Loading
    public void ShowLoading()
    {
        if (_loadingManager == null)
        {
            // Made once and kept in the field with DestroyOnClose false, so later calls show the
            // same popup object.
            _loadingManager = new LoadingPopup();
            _loadingManager.DestroyOnClose = false;
            _loadingManager.UseBlurOverlay = true;
        }

        ShowPopup(_loadingManager);
    }

    public void HideLoading()
    {
        ClosePopup(_loadingManager);
    }
    #endregion
}
