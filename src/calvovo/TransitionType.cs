/*
 * Four kinds of transition; None is the type's default value.
 */
namespace calvovo
{
	public enum TransitionType { None, Move, Fade, Mirror }
}
