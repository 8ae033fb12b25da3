public interface aSummon
{
	void Call();
}
