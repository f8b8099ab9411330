/// <summary>
/// Sub-form that only passes its prefab name to the SubForm base constructor.
/// </summary>
public class CartoonSubForm : SubForm
{
    public const string PREFAB_NAME = "PANEL_CartoonSubForm";

    public CartoonSubForm() : base(PREFAB_NAME) { }
}
