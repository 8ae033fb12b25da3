/// <summary>
/// Picks which balls SquareScript.Shakes jiggles; None, like any unlisted value, moves none.
/// </summary>
public enum ShakeType { None, AllShake, OrbRotateShake, OrbChangeShake, UnscrewShake, DefuseShake, TutorialChangeShake1, TutorialChangeShake2 }
