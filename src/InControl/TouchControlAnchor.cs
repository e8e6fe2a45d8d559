/*
 * Nine screen anchor points for placing a touch control.
 */
namespace InControl
{
	public enum TouchControlAnchor
	{
		TopLeft = 0,
		CenterLeft,
		BottomLeft,
		TopCenter,
		Center,
		BottomCenter,
		TopRight,
		CenterRight,
		BottomRight		
	}
}
