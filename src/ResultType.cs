/// <summary>
/// The answer to a choice: Ok, Cancel or Buy.
/// </summary>
public enum ResultType { Ok, Cancel, Buy }
