/// <summary>
/// Gets a button's press and release, each with that button's index.
/// </summary>
public interface aButtonDelegate
{
	void DidPressButton(int index);
	void DidReleaseButton(int index);
}
