/*
 * Cdecl callback signature given the environment pointer and an exit code; returns int.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    internal delegate int ExitDelegate(IntPtr theEnv, int exitcode);
}
