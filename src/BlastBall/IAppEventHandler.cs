namespace BlastBall
{
	/// <summary>
	/// The one handler AppEvent.RegisterEventHandler keeps. Nothing in the game registers one (the
	/// view drains GameSession.GetEvent instead), so it asks for no members.
	/// </summary>
	public interface IAppEventHandler
	{
	}
}
