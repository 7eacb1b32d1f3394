using System;

namespace Zallarel.ExpertSystem.Interop
{
    internal class FactSystemHandle : SystemHandle
    {
        public FactSystemHandle(string text, EnvironmentSystemHandle theEnv)
        {
            // Asserting happens during construction; the stored handle is whatever the native
            // assert returns.
            Handle = SysCall(() => UnsafeNativeMethods.CLIPS_AssertString(theEnv, text));
        }

        public FactSystemHandle(IntPtr factHandle, EnvironmentSystemHandle theEnv)
        {
            // Wraps an existing native fact pointer without asserting anything new.
            Handle = SysCall(() => factHandle);
        }

        protected override bool ReleaseHandle()
        {
            if (Handle != null)
            {
                // Releasing gives up this wrapper's reference to the native fact; Handle is
                // cleared so it happens once.
                UnsafeNativeMethods.CLIPS_ReleaseFact(Handle);
                Handle = null;
            }

            return true;
        }
    }
}
