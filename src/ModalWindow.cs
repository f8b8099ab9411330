/*
 * Base for windows built from a prefab under Resources. Instantiate loads the prefab by
 * PrefabName, clones it under the given parent, names the clone after the prefab and links the
 * prefab's ModalWindowUIController to this window. Show and LoadHidden only run an optional
 * callback here. Close runs its callback, plays the close sound and then raises OnClose, which
 * CommonUI uses to hide the window and reposition the blur.
 */
using System;
using UnityEngine;

public abstract class ModalWindow
{
    public event Action<ModalWindow> OnClose;

    public string PrefabName { get; private set; }
    public GameObject GameObject { get; private set; }
    public bool UseBlurOverlay { get; set; }
    public bool DestroyOnClose { get; set; }
    public ModalWindowUIController UIController { get; private set; }

    public ModalWindow(string prefabName)
    {
        // New windows default to UseBlurOverlay true and DestroyOnClose false.
        UseBlurOverlay = true;
        DestroyOnClose = false;
        PrefabName = prefabName;
    }

    public void SetUIController(ModalWindowUIController uiController)
    {
        UIController = uiController;
    }
    
    private GameObject LoadPrefab()
    {
        return Resources.Load<GameObject>(PrefabName);
    }

    public GameObject Instantiate(Transform parent)
    {
        var prefab = LoadPrefab();
        GameObject = GameObject.Instantiate(prefab);
        GameObject.name = prefab.name;
        GameObject.transform.SetParent(parent, false);

        var uiController = GameObject.GetComponent<ModalWindowUIController>();
        uiController.Init(this);
        SetUIController(uiController);

        return GameObject;
    }

    public virtual void LoadHidden()
    {
    }

    public virtual void Show(Action callback = null)
    {
        if (callback != null)
        {
            callback();
        }
    }

    public virtual void Close(Action callback = null)
    {
        if (callback != null)
        {
            callback();
        }

        AudioEffectsController.Instance.PlayWindowCloseEffect();
        OnCloseHandler();
    }

    private void OnCloseHandler()
    {
        if (OnClose == null)
        {
            return;
        }

        OnClose(this);
    }
}
