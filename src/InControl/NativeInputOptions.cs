/*
 * Options struct with sequential layout, so its fields keep their declared order for native
 * interop.
 */
using System.Runtime.InteropServices;

namespace InControl
{
	[StructLayout( LayoutKind.Sequential )]
	public struct NativeInputOptions
	{
		public ushort updateRate;
		public bool   enableXInput;
		public bool   preventSleep;
	}
}
