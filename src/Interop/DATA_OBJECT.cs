using System;

namespace Zallarel.ExpertSystem.Interop
{
    /// <summary>
    /// Field order must match the native data object layout because the struct is filled by native
    /// calls.
    /// </summary>
    internal struct DATA_OBJECT
    {
        // Internal info.
        public IntPtr supplementalInfo;

        public DATA_OBJECT_TYPE type;
        public IntPtr value;

        // Used by multifield only: 0-based indexes of the fields, C long in the native layout.
        public long begin;
        public long end;
        public IntPtr next;

        public long Length
        {
            get
            {
                // Both bounds are inclusive: begin 1 and end 3 give a length of 3.
                return end - begin + 1;
            }
        }
    }
}
