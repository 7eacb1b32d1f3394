/*
 * Native symbol node layout; unlike the float and integer nodes, contents is a pointer, not an
 * inline number.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct symbolHashNode
    {
        public IntPtr next;
        public int count;
        public int depth;
        public int bucket;
        public IntPtr contents;
    }
}
