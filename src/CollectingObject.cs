/*
 * Extends creature death with a collection effect and a sound chosen by the object's tag; a tag
 * other than the four listed plays no sound.
 */
using UnityEngine;

public class CollectingObject : CreatureObject
{
    [SerializeField]
    private GameObject _collectedEffectPrefab;

    protected override void OnDiedHandler()
    {
        base.OnDiedHandler();

        // The effect becomes a sibling of the main object when one is set, otherwise of this
        // object, and is placed at this object's position.
        ObjectCollectedEffect.Show(_collectedEffectPrefab, _mainGameObject != null ? _mainGameObject.transform : transform, transform.position);

        switch (gameObject.tag)
        {
            case "WaterDrop":
                AudioEffectsController.Instance.PlayTakeWaterDropEffect();
                break;
            case "Coin":
                AudioEffectsController.Instance.PlayTakeCoinEffect();
                break;
            case "Skill":
                AudioEffectsController.Instance.PlayTakeSkillsEffect();
                break;
            case "Enemy":
                AudioEffectsController.Instance.PlayLossEffect();
                break;
        }
    }
}
