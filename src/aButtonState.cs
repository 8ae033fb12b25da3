/// <summary>
/// The sprite slots of aButton2: Normal is its Default, Selected its Pressed.
/// </summary>
public enum aButtonState { Normal, Selected }
