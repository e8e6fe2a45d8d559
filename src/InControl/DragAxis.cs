/*
 * Drag axis choice: both axes, horizontal only or vertical only.
 */
namespace InControl
{
	public enum DragAxis
	{
		Both,
		Horizontal,
		Vertical
	}
}
