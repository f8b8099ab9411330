/// <summary>
/// Store sub-form that remembers the selected tab index and tells its controller to show that tab.
/// </summary>
public class StoreSubForm : SubForm
{
    public const string PREFAB_NAME = "PANEL_StoreSubForm";

    public int TabIndex { get; private set; }

    public StoreSubForm() : base(PREFAB_NAME) { }

    public void SetTabIndex(int tabIndex)
    {
        TabIndex = tabIndex;
        ((StoreSubFormUIController) UIController).ActivateTab(TabIndex);
    }
}
