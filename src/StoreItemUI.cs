/*
 * Store row that shows a StoreItem's icon, title, description and price, and starts the item's
 * purchase when the buy button is clicked. On success it calls Buy, which plays the purchase sound
 * and, for items that are not consumable, disables the buy button. The failure callback does
 * nothing. Subclasses override Buy to change the row's state.
 */
using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class StoreItemUI : MonoBehaviour
{
    [SerializeField] protected Image Icon;
    [SerializeField] protected TextMeshProUGUI Title;
    [SerializeField] protected TextMeshProUGUI Description;
    [SerializeField] protected GameObject PanelPrice;
    [SerializeField] protected TextMeshProUGUI Price;
    [SerializeField] protected GameObject ButtonBuy;

    protected StoreItem _storeItem;

    public virtual void Init(StoreItem storeItem)
    {
        _storeItem = storeItem;
        Icon.sprite = storeItem.Icon;
        Title.text = storeItem.Title;
        Description.text = storeItem.Description;
        Price.text = storeItem.Price.ToString();

        ButtonBuy.GetComponent<Button>().onClick.AddListener(()=>
        {
            _storeItem.Buy(()=>
            {
                Buy();
            }, ()=>
            {
                
            });
        }
        );
    }

    protected virtual void Buy()
    {
        AudioEffectsController.Instance.PlayPurchaseEffect();

        if (_storeItem.IsConsumable == true)
        {
            return;
        }

        // Consumables keep the button active for repeat purchases, while any other item disables
        // it.
        ButtonBuy.GetComponent<Button>().interactable = false;
    }

    void Update()
    {
        if (_storeItem.IsBought)
        {
            return;
        }

        if (_storeItem is StoreItemCoin)
        {
            return;
        }
    }
}
