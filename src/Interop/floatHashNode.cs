/*
 * Sequential layout of a native float node; FloatValue reads it by pointer and keeps only
 * contents.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct floatHashNode
    {
        public IntPtr next;
        public int count;
        public int depth;
        public int bucket;
        public double contents;
    }

}
