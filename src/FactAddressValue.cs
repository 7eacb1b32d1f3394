using System;
using Zallarel.ExpertSystem.Interop;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// Holds a CLIPS fact-Address value.
    /// </summary>
    public sealed class FactAddressValue : PrimitiveValue
    {
        /// <summary>
        /// Kept to reach the environment handle for native fact calls.
        /// </summary>
        private Environment _theEnv;

        internal FactAddressValue(FactSystemHandle value, Environment theEnv)
            : base(value)
        {
            this._theEnv = theEnv;
        }

        /// <summary>
        /// Gets the fact-index of a fact.
        /// </summary>
        public long FactIndex
        {
            get
            {
                // The fact handle must still be held; after Dispose the cast value is null.
                return UnsafeNativeMethods.CLIPS_FactIndex(this._theEnv.Handle, (FactSystemHandle)this._value);
            }
        }

        /// <summary>
        /// Gets a value stored by a fact in a particular slot in the environment. 
        /// </summary>
        /// <exception cref="Zallarel.ExpertSystem.Interop.ExpertSystemException"/>
        /// <param name="slotName">The slot name to check.</param>
        /// <returns>The value of the fact.</returns>
        public PrimitiveValue GetFactSlot(string slotName)
        {
            RETCODE returnCode;
            DATA_OBJECT returnValue;
            // Native failure to find the slot surfaces as ExpertSystemException with the returned
            // code.
            returnCode = UnsafeNativeMethods.CLIPS_GetFactSlot(this._theEnv.Handle, this.GetFactSystemHandle(), slotName, out returnValue);
            if (RETCODE.TRUE != returnCode)
            {
                throw new ExpertSystemException((int)returnCode, string.Format("Cannot get fact slot for slotname {0}.", slotName));
            }

            return this._theEnv.ConvertDataObject(returnValue);
        }

        /// <summary>
        /// Implicitly converts the current instance data to its equivalent <see cref="System.String"/> enclosed with &lt; and &gt;.
        /// </summary>
        /// <returns>A <see cref="System.String"/> enclosed with &lt; and &gt;.</returns>
        public override string ToString()
        {
            return string.Format("<Fact-{0}>", this.FactIndex);
        }

        protected override void Dispose(bool disposing)
        {
            // The handle is cleared after release, so repeated Dispose does not release the fact
            // twice.
            if (disposing && this._value != null)
            {
                this.GetFactSystemHandle().Dispose();
                this._value = null;
            }

            base.Dispose(disposing);
        }

        private FactSystemHandle GetFactSystemHandle()
        {
            return (FactSystemHandle)this._value;
        }
    }
}
