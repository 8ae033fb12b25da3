/// <summary>
/// Something run by a single Call, with no arguments and no result.
/// </summary>
public interface aCallable
{
	void Call();
}
