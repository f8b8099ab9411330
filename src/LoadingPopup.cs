/// <summary>
/// Loading popup that only supplies its prefab name to Popup.
/// </summary>
public class LoadingPopup : Popup
{
    public const string PREFAB_NAME = "PANEL_LoadingPopup";

    public LoadingPopup() : base(PREFAB_NAME) { }
}
