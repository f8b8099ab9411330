/*
 * Store row for an ability item. On top of the base buy flow, it shows either a price and buy
 * button or equip and unequip buttons, depending on whether the item is bought and can be
 * equipped. Equip and unequip clicks go to the StoreItemAbilitie model. The model's OnEquip and
 * OnUnquip events come back through private handlers and are raised again as this component's own
 * events, which the store form uses to redraw every row in the same group. OnDestroy removes the
 * button listeners and model subscriptions that Init added.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class StoreAbilityItemUI : StoreItemUI
{
    [SerializeField] protected GameObject ButtonEquip;
    [SerializeField] protected GameObject ButtonUnequip;
    [SerializeField] protected GameObject EquiptIndicator;

    protected StoreItemAbilitie _storeAbilitieItem;

    public StoreItemAbilitie StoreAbilitieItem
    {
        get
        {
            return _storeAbilitieItem;
        }
    }

    public event Action<AbilitiesTypes, string, string> OnEquip;

    public event Action<AbilitiesTypes, string, string> OnUnequip;

    public override void Init(StoreItem storeItem)
    {
        base.Init(storeItem);

        // The cast throws unless the item is a StoreItemAbilitie, so only ability items may be
        // passed.
        _storeAbilitieItem = (StoreItemAbilitie) storeItem;
        _storeAbilitieItem.OnEquip += OnEquiptHandler;
        _storeAbilitieItem.OnUnquip += OnUnequiptHandler;

        SetState(_storeAbilitieItem.IsBought, _storeAbilitieItem.IsEquipped);

        ButtonEquip.GetComponent<Button>().onClick.AddListener(()=>
            {
                _storeAbilitieItem.Equip();
            }
        );

        ButtonUnequip.GetComponent<Button>().onClick.AddListener(() =>
        {
            _storeAbilitieItem.Unquip();
        }
        );
    }

    protected virtual void OnDestroy()
    {
        ButtonEquip.GetComponent<Button>().onClick.RemoveAllListeners();
        ButtonUnequip.GetComponent<Button>().onClick.RemoveAllListeners();
        _storeAbilitieItem.OnEquip -= OnEquiptHandler;
        _storeAbilitieItem.OnUnquip -= OnUnequiptHandler;
    }

    protected void SetState(bool wasBought, bool wasEquipped)
    {
        // Everything is hidden first, so each branch below only enables what its state needs.
        EquiptIndicator.SetActive(false);
        PanelPrice.SetActive(false);
        ButtonBuy.SetActive(false);
        ButtonEquip.SetActive(false);
        ButtonUnequip.SetActive(false);

        if (!wasBought)
        {
            PanelPrice.SetActive(true);
            ButtonBuy.SetActive(true);
        }
        else if (!_storeAbilitieItem.CanEquip)
        {
            PanelPrice.SetActive(true);
            ButtonBuy.SetActive(true);
            ButtonBuy.GetComponent<Button>().interactable = false;
        }
        else
        {
            if (wasEquipped)
            {
                ButtonUnequip.SetActive(true);
                EquiptIndicator.SetActive(true);
            }
            else
            {
                ButtonEquip.SetActive(true);
            }
        }
    }

    protected override void Buy()
    {
        // Consumables keep their buy state. Any other item switches to bought and unequipped. The
        // base Buy is not called here.
        if (_storeItem.IsConsumable == true)
        {
            return;
        }

        SetState(true, false);
    }

    /// <summary>
    /// Only redraws the row. The model's equipped state changes through _storeAbilitieItem.Equip.
    /// </summary>
    public virtual void Equip()
    {
        SetState(true, true);
    }

    public virtual void Unquip()
    {
        SetState(true, false);
    }

    private void OnEquiptHandler(AbilitiesTypes type, string equippedGroup, string id)
    {
        // Raised with no null check, so a subscriber must be attached before the model fires.
        // StoreSubFormUIController attaches one right after Init.
        OnEquip(type, equippedGroup, id);
    }

    private void OnUnequiptHandler(AbilitiesTypes type, string equippedGroup, string id)
    {
        OnUnequip(type, equippedGroup, id);
    }
}
