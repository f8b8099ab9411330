/*
 * Turns calls to its two handler methods into OnDied and OnWasRevived events. Neither call checks
 * for null, so listeners must be attached first.
 */
using System;
using UnityEngine;

public class JimDeathEvent : MonoBehaviour {

	public event Action OnDied;

    public void OnDiedAnimHandler()
    {
        OnDied();
    }

    public event Action OnWasRevived;

    public void OnWasRevivedAnimHandler()
    {
        OnWasRevived();
    }
}
