/*
 * Keeps a native fact pointer for managed code: one constructor asserts text, the other wraps an
 * existing pointer, and both pass the environment and CLIPS_RetainFact to Hold.
 */
using System;

namespace Zallarel.ExpertSystem.Interop
{
    internal class FactSystemHandle : SystemHandle
    {
        public FactSystemHandle(string text, EnvironmentSystemHandle theEnv)
        {
            Handle = SysCall(() => UnsafeNativeMethods.CLIPS_AssertString(theEnv, text));
            this.Hold(theEnv, UnsafeNativeMethods.CLIPS_RetainFact);
        }

        public FactSystemHandle(IntPtr factHandle, EnvironmentSystemHandle theEnv)
        {
            Handle = SysCall(() => factHandle);
            this.Hold(theEnv, UnsafeNativeMethods.CLIPS_RetainFact);
        }

        protected override bool ReleaseHandle()
        {
            // ReleaseHandle releases through Owner, and nulling Handle afterwards makes a repeated
            // call do nothing.
            if (Handle != null)
            {
                UnsafeNativeMethods.CLIPS_ReleaseFact(this.Owner, Handle.Value);
                Handle = null;
            }

            return true;
        }
    }
}
