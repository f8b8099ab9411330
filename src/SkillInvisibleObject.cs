/*
 * A pickup triggered when a CreatureObject enters its body collider. It plays the pickup sound,
 * adds the immortal behaviour prefab to Jim's controller and deactivates itself. Colliders without
 * a CreatureObject are ignored.
 */
using UnityEngine;

public class SkillInvisibleObject : MonoBehaviour {

    #region Fields

    [SerializeField]
    private Collider2DEvents _bodyCollider;

    #endregion Fields


    #region Methods

    private void Awake () {
        _bodyCollider.OnTriggerEnter2DEvent += OnBodyColliderHandler;
        _bodyCollider.enabled = true;
    }

    private void OnBodyColliderHandler (Collider2D collider) {
        CreatureObject player = collider.GetComponent<CreatureObject>();
        if (player == null)
        {
            return;
        }
        AudioEffectsController.Instance.PlayTakeSkillsEffect();
        AddJimImmortal();
    }

    private void AddJimImmortal () {
        GameObject jimImmortalAbility = Resources.Load<GameObject>("JimImmortalBehavior");
        MissionController.Instance._jim.Controller.AddBehavior(jimImmortalAbility);
        gameObject.SetActive(false);
    }

    #endregion Methods
}
