/*
 * Cdecl callback given the environment pointer, a character code and an ANSI logical name; returns
 * int.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate int UngetcDelegate(IntPtr theEnv, int ch, string logicalName);
}
