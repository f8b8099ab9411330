/*
 * Builds the store's three lists on Start, one row per StoreSettings item for clothes, abilities
 * and coins, and switches between three tab panels. Ability rows report equip and unequip through
 * events. The handlers walk every row in the abilities container and redraw those of the same type
 * and equipped group. After an equip, the equipped id's row shows as equipped and the other bought
 * rows of that group show as unequipped. OnDestroy unsubscribes from each ability row.
 */
using System;

using UnityEngine;

public class StoreSubFormUIController : ModalWindowUIController
{
    [SerializeField] private GameObject _clothersContainer;
    [SerializeField] private GameObject _abilitiesContainer;
    [SerializeField] private GameObject _coinsContainer;

    [SerializeField] private GameObject _storeItemPrefab;
    [SerializeField] private GameObject _storeAbilityItemPrefab;

    [SerializeField] private GameObject _panelTab1;
    [SerializeField] private GameObject _panelTab2;
    [SerializeField] private GameObject _panelTab3;

    void Start()
    {
        LoadContent();
    }

    private void LoadContent()
    {
        LoadClothes();
        LoadAbilities();
        LoadCoins();
    }

    private void LoadClothes()
    {
        foreach (StoreItem storeItem in StoreSettings.Instance.Clothes)
        {
            GameObject itemGameObject = Instantiate(_storeItemPrefab);
            // With worldPositionStays set to false, the row keeps the prefab's local layout under
            // the container instead of keeping its world position.
            itemGameObject.transform.SetParent(_clothersContainer.transform, false);
            StoreItemUI storeItemUI = itemGameObject.GetComponent<StoreItemUI>();
            storeItemUI.Init(storeItem);
        }
    }

    private void LoadAbilities()
    {
        foreach (StoreItem storeItem in StoreSettings.Instance.Abilities)
        {
            GameObject itemGameObject = Instantiate(_storeAbilityItemPrefab);
            itemGameObject.transform.SetParent(_abilitiesContainer.transform, false);
            // The abilities prefab must carry StoreAbilityItemUI, because its events are
            // subscribed right after Init.
            StoreAbilityItemUI storeItemUI = itemGameObject.GetComponent<StoreAbilityItemUI>();
            storeItemUI.Init(storeItem);

            storeItemUI.OnEquip += OnEquipAbilityHandler;
            storeItemUI.OnUnequip += OnUnequipAbilityHandler;
        }
    }

    void OnDestroy()
    {
       // Relies on every child of the abilities container being a row with StoreAbilityItemUI.
       for(int i=0; i<_abilitiesContainer.transform.childCount; i++ )
        {
            GameObject itemGameObject = _abilitiesContainer.transform.GetChild(i).gameObject;
            StoreAbilityItemUI storeItemUI = itemGameObject.GetComponent<StoreAbilityItemUI>();
            storeItemUI.OnEquip -= OnEquipAbilityHandler;
            storeItemUI.OnUnequip -= OnUnequipAbilityHandler;
        }
    }

    private void OnEquipAbilityHandler(AbilitiesTypes type, string equippedGroup, string id)
    {
        for (int i = 0; i < _abilitiesContainer.transform.childCount; i++)
        {
            GameObject itemGameObject = _abilitiesContainer.transform.GetChild(i).gameObject;
            StoreAbilityItemUI storeItemUI = itemGameObject.GetComponent<StoreAbilityItemUI>();
            // For example, equipping B in a group that also holds a bought row A redraws B as
            // equipped and A as unequipped. Rows of other types or groups are left untouched.
            if (storeItemUI.StoreAbilitieItem.Type == type && storeItemUI.StoreAbilitieItem.EquippedGroup == equippedGroup)
            {
                if (storeItemUI.StoreAbilitieItem.Id == id)
                {
                    storeItemUI.Equip();
                }
                else
                {
                    // Unbought rows are skipped so they keep showing their price and buy button.
                    if (storeItemUI.StoreAbilitieItem.IsBought == true)
                    {
                        storeItemUI.Unquip();
                    }
                }
            }
        }
    }

    private void OnUnequipAbilityHandler(AbilitiesTypes type, string equippedGroup, string id)
    {
        for (int i = 0; i < _abilitiesContainer.transform.childCount; i++)
        {
            GameObject itemGameObject = _abilitiesContainer.transform.GetChild(i).gameObject;
            StoreAbilityItemUI storeItemUI = itemGameObject.GetComponent<StoreAbilityItemUI>();
            if (storeItemUI.StoreAbilitieItem.Type == type && storeItemUI.StoreAbilitieItem.EquippedGroup == equippedGroup)
            {
                // Unbought rows are skipped here too, since they show no equip controls.
                if (storeItemUI.StoreAbilitieItem.IsBought == true)
                {
                    storeItemUI.Unquip();
                }
            }
        }
    }

    private void LoadCoins()
    {
        foreach (StoreItem storeItem in StoreSettings.Instance.Coins)
        {
            GameObject itemGameObject = Instantiate(_storeItemPrefab);
            itemGameObject.transform.SetParent(_coinsContainer.transform, false);
            StoreItemUI storeItemUI = itemGameObject.GetComponent<StoreItemUI>();
            storeItemUI.Init(storeItem);
        }
    }

    public void ActivateTab(int index)
    {
        _panelTab1.SetActive(false);
        _panelTab2.SetActive(false);
        _panelTab3.SetActive(false);

        // Index 1 and index 2 select the second and third panels. Any other value, including 0 or
        // a negative number, falls back to the first.
        switch(index)
        {
            case 1:
                _panelTab2.SetActive(true);
                break;

            case 2:
                _panelTab3.SetActive(true);
                break;

            default:
                _panelTab1.SetActive(true);
                break;
        }
    }

    public void SetActiveTab(int index)
    {
        // Plays the click sound before switching. StoreSubForm.SetTabIndex calls ActivateTab
        // directly, so no sound plays there.
        AudioEffectsController.Instance.PlayClickEffect();
        ActivateTab(index);
    }
}
