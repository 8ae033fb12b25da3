/// <summary>
/// Like aButtonDelegate, but each call also carries the button's current state.
/// </summary>
public interface aStateButtonDelegate
{
	void DidPressButton(int index, int currentState);
	void DidReleaseButton(int index, int currentState);
}
