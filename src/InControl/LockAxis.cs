/*
 * The axis a control can be locked to, or None.
 */
namespace InControl
{
	public enum LockAxis
	{
		None = 0,
		Horizontal,
		Vertical
	}
}
