/*
 * Kinds of touch input, with explicit values from 0 to 3.
 */
namespace InControl
{
	public enum TouchType
	{
		Direct   = 0,
		Indirect = 1,
		Stylus   = 2,
		Mouse    = 3
	}
}
