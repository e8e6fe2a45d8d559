/*
 * Broad categories of input device, with Unknown as the zero value.
 */
namespace InControl
{
    public enum InputDeviceClass
    {
		Unknown = 0,
		Keyboard,
		Mouse,
		Controller,
		Remote,
		FlightStick
    }
}
