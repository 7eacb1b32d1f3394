/*
 * Native integer node layout read by pointer; field order and sizes decide where contents is read
 * from.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct integerHashNode
    {
        public IntPtr next;
        public int count;
        public int depth;
        public int bucket;
        public long contents;
    }
}
