/*
 * Store item bought with coins and equipped into a slot chosen by ability type and group. The
 * saved statistics record both the purchase and the equipment.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreItemAbilitie : StoreItem
{
    public event Action<AbilitiesTypes, string, string> OnEquip;
    public event Action<AbilitiesTypes, string, string> OnUnquip;

    public bool CanEquip;
    public AbilitiesTypes Type;
    public string EquippedGroup;
    public string ResourceName;

    public bool IsEquipped
    {
        get
        {
            bool isBought = IsBought;
            PlayerStatisticData.EquippedAbility data = PlayerStatistic.Instance.Data.GetEquippedAbility(Type, EquippedGroup, Id);
            return isBought && data != null;
        }
    }

    /// <summary>
    /// Buying an item that is already owned throws. Price is charged as a negative wallet update;
    /// for example, Price 50 gives Update(-50). On success, the Id is added to Purchases and saved
    /// before onSuccess runs. Otherwise a message box reports too few coins, and its button closes
    /// it.
    /// </summary>
    public override void Buy(Action onSuccess, Action onFaile)
    {
        if (IsBought)
        {
            throw new Exception("This purschase already was bougth (id = " + Id + ", title = " + Title + ")");
        }

        Wallet.Instance.Update(-(decimal)Price, amount =>
        {
            PlayerStatistic.Instance.Data.Purchases.Add(Id);
            PlayerStatistic.Instance.Save();
            onSuccess();
        }, () =>
        {
            MessageBoxPopup messageBox = new MessageBoxPopup();
            messageBox.Show(null);
            messageBox.DestroyOnClose = true;
            messageBox.SetContent("Warning", "Not enough coins. Complete levels and acquite more coins.");
            messageBox.AddButtonCallbac(() =>
            {
                messageBox.Close(null);
            });
        });
    }

    public void Equip()
    {
        AudioEffectsController.Instance.PlayClickEffect();

        // The equipment is saved before OnEquip is raised, so listeners see the stored state.
        PlayerStatistic.Instance.Data.EquipAbility(Type, EquippedGroup, Id);
        PlayerStatistic.Instance.Save();

        OnEquip(Type, EquippedGroup, Id);
    }

    public void Unquip()
    {
        AudioEffectsController.Instance.PlayClickEffect();

        // Clearing uses only the type and group, yet the event still carries this item's Id.
        PlayerStatistic.Instance.Data.UnequipAbility(Type, EquippedGroup);
        PlayerStatistic.Instance.Save();

        OnUnquip(Type, EquippedGroup, Id);
    }
}
