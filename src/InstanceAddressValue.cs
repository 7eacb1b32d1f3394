using System;
using System.Runtime.InteropServices;
using Zallarel.ExpertSystem.Interop;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// Wraps a native instance pointer; the base value stays null until the constructor stores an
    /// InstanceSystemHandle.
    /// </summary>
    public sealed class InstanceAddressValue : PrimitiveValue
    {
        private Environment _theEnv;

        internal InstanceAddressValue(IntPtr value, Environment theEnv) : base(null)
        {
            this._theEnv = theEnv;
            // Requires theEnv to be non-null; its handle is read here and again on every later
            // slot or name lookup.
            this._value = new InstanceSystemHandle(value, this._theEnv.Handle);
        }

        /// <summary>
        /// Gets the name of the instance.
        /// </summary>
        /// <returns>The name string.</returns>
        public string InstanceName
        {
            get
            {
                // Never dispose the instance name.
                IntPtr name = UnsafeNativeMethods.CLIPS_GetInstanceName(this._theEnv.Handle, GetInstanceSystemHandle());
                // The pointer is native-owned and copied into a managed string; it is not released
                // here.
                return Marshal.PtrToStringAnsi(name);
            }
        }

        /// <summary>
        /// Directly gets the instance slot value. 
        /// </summary>
        /// <param name="slotName">The slot to get.</param>
        /// <returns>The value of the slot.</returns>
        public PrimitiveValue DirectGetSlot(string slotName)
        {
            if (string.IsNullOrWhiteSpace(slotName))
            {
                throw new ArgumentNullException("slotName");
            }

            DATA_OBJECT returnValue;
            // The native return code is ignored, so the out value is converted whatever the lookup
            // result.
            UnsafeNativeMethods.CLIPS_DirectGetSlot(this._theEnv.Handle, GetInstanceSystemHandle(), slotName, out returnValue);
            return this._theEnv.ConvertDataObject(returnValue);
        }

        public override string ToString()
        {
            return string.Format("<Instance-{0}>", InstanceName);
        }

        private InstanceSystemHandle GetInstanceSystemHandle()
        {
            return (InstanceSystemHandle)this._value;
        }
    }
}
