namespace Zallarel.ExpertSystem.Interop
{
    /// <summary>
    /// Owns a native CLIPS environment: makes it and destroys it on release.
    /// </summary>
    internal sealed class EnvironmentSystemHandle : SystemHandle
    {
        public EnvironmentSystemHandle()
        {
            Handle = SysCall(UnsafeNativeMethods.CLIPS_CreateEnvironment);
        }

        protected override bool ReleaseHandle()
        {
            // Runs once the environment and every handle made from it are released.
            UnsafeNativeMethods.CLIPS_DestroyEnvironment(this.handle);
            Handle = null;
            return true;
        }
    }
}
