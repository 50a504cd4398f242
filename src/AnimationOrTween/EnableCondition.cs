/*
 * Two choices, valued 0 and 1: do nothing, or enable then play.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay
	}
}
