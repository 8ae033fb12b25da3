/// <summary>
/// Two kinds of info, a plain Ok one and one offering Buy.
/// </summary>
public enum InfoType { Ok, Buy }
