using System;

namespace Zallarel.ExpertSystem.Interop
{
    /// <summary>
    /// Layout must match native field entries read by GetMF during multifield conversion.
    /// </summary>
    internal struct field
    {
        // uint for type, uint is mapped as ushort in this environment.
        public UInt16 type;

        public IntPtr value;
    }
}
