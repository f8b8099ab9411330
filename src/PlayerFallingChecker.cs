/*
 * Raises onFell when a collider tagged "Platform" enters this trigger. Other tags are ignored, and
 * with no listener nothing happens.
 */
using System;
using UnityEngine;

public class PlayerFallingChecker : MonoBehaviour {

    public event Action onFell;

    void onFellHandler()
    {
        if (onFell == null)
            return;

        onFell();
    }


    void OnTriggerEnter2D (Collider2D other) {

        if (other.tag == "Platform")
        {
            onFellHandler();
        }
    }
}
