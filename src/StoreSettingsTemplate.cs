/*
 * Store catalogue asset holding clothes, abilities and coin items. GetAbilitiesByType builds a new
 * array of the abilities of one type.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreSettingsTemplate : ScriptableObject {

    #region Fields

    public StoreItemClother[] Clothes;
    public StoreItemAbilitie[] Abilities;
    public StoreItemCoin[] Coins;

    #endregion Fields


    #region Methods

    public StoreItemAbilitie[] GetAbilitiesByType (AbilitiesTypes type) {
        List<StoreItemAbilitie> result = new List<StoreItemAbilitie>();

        // Items keep their catalogue order, and the result is empty, not null, when no ability has
        // the type.
        foreach (StoreItemAbilitie sourceItem in Abilities) {
            if (sourceItem.Type == type) {
                result.Add(sourceItem);
            }
        }

        return result.ToArray();
    }

    #endregion Methods

}
