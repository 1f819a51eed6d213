/// <summary>
/// Declares no members; all behaviour comes from Popup.
/// </summary>
public class SettingsPopup : Popup
{
}
