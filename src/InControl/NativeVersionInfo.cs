/*
 * Four-part native version number with sequential layout for interop.
 */
using System.Runtime.InteropServices;

namespace InControl
{
	[StructLayout( LayoutKind.Sequential )]
	public struct NativeVersionInfo
	{
		public uint major;
		public uint minor;
		public uint patch;
		public uint build;
	}
}
