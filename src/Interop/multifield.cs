/*
 * Sequential layout of a native multifield header; field order and types fix each member's offset.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct multifield
    {
        public UInt32 busyCount;
        public Int16 depth;
        public UInt32 multifieldLength;
        public IntPtr next;
    }
}
