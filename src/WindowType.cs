/// <summary>
/// Window layers: Fixed 0, Normal 1, Popup 2; UIFBSelect is Normal and UIGainFly Popup.
/// </summary>
public enum WindowType
{
    Fixed,
    Normal,
    Popup
}
