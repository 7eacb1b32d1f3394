/*
 * Cdecl callback with the environment pointer and an ANSI logical name; returns int.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate int QueryDelegate(IntPtr theEnv, string logicalName);
}
