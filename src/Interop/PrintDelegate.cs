/*
 * Cdecl callback receiving the environment pointer, an ANSI logical name and message text; returns
 * int.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate int PrintDelegate(IntPtr theEnv, string logicalName, string message);
}
