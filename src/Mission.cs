/*
 * Holds a mission's start speed and its controller, as set in the inspector.
 */
using UnityEngine;
public class Mission : MonoBehaviour
{
    public float StartSpeed;
    public MissionController Controller;
}
