/*
 * Kinds of source a binding reads from, with None as zero.
 */
namespace InControl
{
	public enum BindingSourceType
	{
		None = 0,
		DeviceBindingSource,
		KeyBindingSource,
		MouseBindingSource,
		UnknownDeviceBindingSource
	}
}
