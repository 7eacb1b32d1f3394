/*
 * Instance counterpart of the fact handle: wraps an existing pointer, passes CLIPS_RetainInstance
 * to Hold, and ReleaseHandle calls CLIPS_ReleaseInstance.
 */
using System;

namespace Zallarel.ExpertSystem.Interop
{
    internal class InstanceSystemHandle : SystemHandle
    {
        public InstanceSystemHandle(IntPtr instanceHandle, EnvironmentSystemHandle theEnv)
        {
            Handle = SysCall(() => instanceHandle);
            this.Hold(theEnv, UnsafeNativeMethods.CLIPS_RetainInstance);
        }

        protected override bool ReleaseHandle()
        {
            if (Handle != null)
            {
                UnsafeNativeMethods.CLIPS_ReleaseInstance(this.Owner, Handle.Value);
                // Clearing Handle stops a second release.
                Handle = null;
            }

            return true;
        }
    }
}
