/*
 * Mirrors the Win32 OSVERSIONINFOEX layout for interop. Fields are sequential, and szCSDVersion is
 * an inline 128-character buffer whose character width follows CharSet.Auto. SizeOf gives the
 * marshalled size to store in dwOSVersionInfoSize.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace SolbeRia.PdfDt.Controls
{
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]	
	public struct OSVERSIONINFOEX
	{
		// The OSVersionInfoSize field must be set to Marshal.SizeOf(typeof(OSVERSIONINFOEX))
		public UInt32 dwOSVersionInfoSize;
		public UInt32 dwMajorVersion;
		public UInt32 dwMinorVersion;
		public UInt32 dwBuildNumber;
		public UInt32 dwPlatformId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
		public string szCSDVersion;
		public UInt16 wServicePackMajor;
		public UInt16 wServicePackMinor;
		public UInt16 wSuiteMask;
		public byte wProductType;
		public byte wReserved;

        public static int SizeOf
        {
            get { return Marshal.SizeOf(typeof(OSVERSIONINFOEX)); }
        }
	};

}
