/*
 * A native device's connection type, stored as a ushort.
 */
namespace InControl
{
	public enum NativeDeviceTransportType : ushort
	{
		Unknown   = 0x00,
		USB       = 0x01,
		Bluetooth = 0x02
	};
}
