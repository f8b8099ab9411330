/*
 * Each physics step casts a line straight down RayDistance from every ray point against
 * GroundedLayer, and Grounded is true when any line hits. OnFoundGround and OnLostGround fire only
 * when Grounded changes. OnNotFoundGround fires once on the first step after enabling if Grounded
 * did not change. With Grounded starting false, that means no ground was found, but on re-enabling
 * while already grounded it also fires.
 */
using System;
using UnityEngine;

public class PlayerGroundChecker : MonoBehaviour {

	public RayPoint[] BottomRayPoints;
	public float RayDistance;
	public LayerMask GroundedLayer;
	public bool Grounded;

    public bool ShowRays = true;

	private Vector2[] _startPoints;
	private Vector2[] _endPoints;

    private bool _isFirstUpdate = true;

    public event Action OnNotFoundGround;
    public event Action OnFoundGround;
    public event Action OnLostGround;

    /// <summary>
    /// BottomRayPoints must be assigned. The two arrays match its length, and their starting values
    /// are replaced every physics step.
    /// </summary>
    public void Awake() {

		for (int i = 0; i < BottomRayPoints.Length; i++) {
			BottomRayPoints [i].Init ();
		}

		_startPoints = new Vector2[BottomRayPoints.Length];
		_endPoints = new Vector2[BottomRayPoints.Length];

		for (int i = 0; i < BottomRayPoints.Length; i++) {

			Vector2 position = BottomRayPoints [i].Position;
			_startPoints[i] = new Vector2 (position.x, position.y);
			_endPoints[i] = new Vector2 (position.x, position.y - RayDistance);
		}

	}

    /// <summary>
    /// Re-arms the one-time first-step check each time the component is enabled.
    /// </summary>
    private void OnEnable()
    {
        _isFirstUpdate = true;
    }

    private void FixedUpdate() {

		// Endpoints are rebuilt every step because the points move with the character.
		for (int i = 0; i < BottomRayPoints.Length; i++) {

            Vector2 position = BottomRayPoints[i].Position;

            _startPoints [i].x = position.x;
			_startPoints [i].y = position.y;
			_endPoints [i].x = position.x;
			_endPoints [i].y = position.y - RayDistance;
		}

		bool grounded = false;

		for (int i = 0; i < BottomRayPoints.Length; i++) {

            RaycastHit2D raycastHit2d = Physics2D.Linecast (_startPoints [i], _endPoints [i], GroundedLayer);

            // Linecast returns a hit whose collider is null when nothing on GroundedLayer is
            // crossed.
            if (raycastHit2d.collider == null)
			{
				continue;
			}
            else
            {
                // One hit is enough, so the loop stops at the first ray that touches ground.
                grounded = true;

				if (grounded)
					break;
			}

		}

		// For example, if Grounded was false and ray 2 hits, Grounded becomes true and
		// OnFoundGround fires once. The next step with the same result fires nothing.
		if (Grounded != grounded) {

			Grounded = grounded;

            if (Grounded)
            {
                _isFirstUpdate = false;

                if (OnFoundGround!=null)
                    OnFoundGround();
			}
			else {
                _isFirstUpdate = false;

                if (OnLostGround != null)
                    OnLostGround();
            }
		}
        else if(_isFirstUpdate)
        {
            _isFirstUpdate = false;

            if (OnNotFoundGround != null)
                OnNotFoundGround();
        }
    }

    /// <summary>
    /// Draws the same lines the physics step casts, in red, unless ShowRays is off.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (!ShowRays)
            return;

        Gizmos.color = Color.red;
        for (int i = 0; i < BottomRayPoints.Length; i++)
        {
            Vector2 position = BottomRayPoints[i].Position;
            Vector2 endPosition = new Vector2(position.x, position.y - RayDistance);

            Gizmos.DrawLine(position, endPosition);
        }
    }
}
