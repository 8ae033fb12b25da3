/// <summary>
/// The two end states of a fade: fully faded in or out.
/// </summary>
public enum FadePhase { FadedIn, FadedOut }
