/*
 * Value ranges an input can report, each named by its start and end points.
 */
namespace InControl
{
	public enum InputRangeType
	{
		None = 0,
		MinusOneToOne,
		OneToMinusOne,
		ZeroToOne,
		ZeroToMinusOne,
		OneToZero,
		MinusOneToZero,
		ZeroToNegativeInfinity,
		ZeroToPositiveInfinity,
		Everything
	}
}
