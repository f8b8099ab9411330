/*
 * Works out which ability prefabs to load from Resources by combining the store catalogue with the
 * saved player data. Behaviour abilities are kept when their id is in the purchase list. The
 * transform ability is the catalogue item whose group, type and id all match an equipped entry,
 * with a base prefab as the fallback. Both singletons are read on every call, so results always
 * follow the current purchases and equipment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AbilitiesFactory {

    #region Methods


    public static GameObject GetJimImmortalAterRevivalBehaviorPrefab() {
        return Resources.Load<GameObject>("JimImmortalAterRevivalBehavior");
    }

    public static GameObject[] GetJimBehaviorsPrefabs() {
        List<GameObject> prefabsList = new List<GameObject>();
        StoreItemAbilitie[] items = StoreSettings.Instance.GetAbilitiesByType(AbilitiesTypes.JIM_BEHAVIOR);
        // Only purchase matters here; whether a behaviour is also in EquippedAbilities plays no
        // part.
        StoreItemAbilitie[] equippedItems = Array.FindAll(items, StoreItemAbilityJimBehaviourPredicate);
        foreach (StoreItemAbilitie item in equippedItems) {
            GameObject prefab = Resources.Load<GameObject>(item.ResourceName);
            prefabsList.Add(prefab);
        }

        return prefabsList.ToArray();
    }

    private static bool StoreItemAbilityJimBehaviourPredicate (StoreItemAbilitie p) {
        // List<string>.Find returns null when no element matches, so a null result means the id
        // was never purchased.
        string result = PlayerStatistic.Instance.Data.Purchases.Find(p2 => p2 == p.Id);
        if (result == null) {
            return false;
        }
        return true;
    }

    public static GameObject GetActiveJimTransformPrefab() {

        StoreItemAbilitie[] items = StoreSettings.Instance.GetAbilitiesByType(AbilitiesTypes.JIM_TRANSFORM);
        // Array.Find returns the first item the predicate accepts, or null when none is equipped.
        StoreItemAbilitie item = Array.Find(items, StoreItemAbilityJimTransformPredicate);
        GameObject result = null;
        if (item == null) {
            result = Resources.Load<GameObject>("JimTransform~Base");
        }
        else {
            result = Resources.Load<GameObject>(item.ResourceName);
            // The base prefab is also used when an item is equipped but its ResourceName loads
            // nothing.
            if (result == null) {
                result = Resources.Load<GameObject>("JimTransform~Base");
            }
        }
        return result;
    }

    private static bool StoreItemAbilityJimTransformPredicate (StoreItemAbilitie p) {
        // An entry counts only when its group, type and id all match, so an entry with another id
        // in the same group and type does not select this item.
        PlayerStatisticData.EquippedAbility result = PlayerStatistic.Instance.Data.EquippedAbilities.Find(p2 => p2.EquippedGroup == p.EquippedGroup && p2.Type == p.Type && p2.Id == p.Id);
        if (result == null) {
            return false;
        }
        return true;
    }

    #endregion Methods
}
