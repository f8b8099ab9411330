/*
 * Keeps the windows instantiated under one parent transform and keeps the hierarchy and the
 * ModalWindows list in step, so the most recently shown window is drawn on top and sits last in
 * the list. Show instantiates a window on first use and reuses it after that. LoadHidden
 * instantiates a window without showing it. Each loaded window's OnClose event calls Hide, which
 * deactivates the window, and also destroys and unlists it when DestroyOnClose is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModalWindowsManager
{
    public List<ModalWindow> ModalWindows { get; private set; }

    private Transform _parentContainer;

    public ModalWindowsManager(Transform parentContainer)
    {
        _parentContainer = parentContainer;
        ModalWindows = new List<ModalWindow>();
    }

    public void Show(ModalWindow modalWindow)
    {
        ModalWindow existingModalWindow = FindExisting(modalWindow);
        if (existingModalWindow != null)
        {
            ShowInternal(existingModalWindow);
        }
        else
        {
            Load(modalWindow);
            ShowInternal(modalWindow);
        }
    }

    private ModalWindow FindExisting(ModalWindow modalWindow)
    {
        // Returns null when the window was never loaded or Hide has removed it.
        return ModalWindows.Find(p => p == modalWindow);
    }

    private void Load(ModalWindow modalWindow)
    {
        modalWindow.Instantiate(_parentContainer);
        modalWindow.OnClose += Hide;
        ModalWindows.Add(modalWindow);
    }

    public void LoadHidden(ModalWindow modalWindow)
    {
        // The object is deactivated right after creation so it stays hidden until Show finds it in
        // the list and activates it.
        GameObject gameObject = modalWindow.Instantiate(_parentContainer);
        gameObject.SetActive(false);
        modalWindow.OnClose += Hide;
        ModalWindows.Add(modalWindow);
    }

    private void ShowInternal(ModalWindow modalWindow)
    {
        modalWindow.GameObject.SetActive(true);
        // Moving it to the last sibling index draws it above the container's other children.
        modalWindow.GameObject.transform.SetSiblingIndex(_parentContainer.childCount - 1);

        // The list mirrors draw order. A window that is not already last is moved to the end, so
        // [A, B, C] becomes [B, C, A] when A is shown.
        int lastSiblingIndex = ModalWindows.FindIndex(p => p == modalWindow);
        if (lastSiblingIndex == ModalWindows.Count - 1)
        {
            return;
        }

        ModalWindows.RemoveAt(lastSiblingIndex);
        ModalWindows.Insert(ModalWindows.Count, modalWindow);
    }

    public void Hide(ModalWindow modalWindow)
    {
        modalWindow.GameObject.SetActive(false);
        // Only windows flagged DestroyOnClose leave the list and the scene. The others stay loaded
        // and hidden, ready for Show to reuse.
        if (modalWindow.DestroyOnClose)
        {
            ModalWindows.Remove(modalWindow);
            GameObject.Destroy(modalWindow.GameObject);
        }
    }
}
