/*
 * Declares the P/Invoke entry points of the native CLIPS library, grouped by environment, facts,
 * instances and multifields. Most calls take an EnvironmentSystemHandle or another SafeHandle, so
 * the marshaler keeps that handle referenced for the length of the call and passes its pointer.
 * The calls that take a raw IntPtr environment are the ones used while a handle is being made or
 * released, as in SystemHandle.Hold and EnvironmentSystemHandle.ReleaseHandle. Results that can
 * fail come back as a null pointer, an int code or a RETCODE, and the callers check them.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    /// <summary>
    /// The entry points of the native CLIPS 6.30 library.
    /// </summary>
    internal static class UnsafeNativeMethods
    {
        /// <summary>
        /// The runtime package of CLIPS ships the library under its versioned name only.
        /// </summary>
        private const string ClipsLibrary = "libclips.so.6";

        #region Environment

        /// <summary>
        /// Returns the raw pointer because no handle exists yet; EnvironmentSystemHandle passes
        /// this call through SysCall, which throws on a null result.
        /// </summary>
        [DllImport(ClipsLibrary, EntryPoint = "CreateEnvironment")]
        internal static extern IntPtr CLIPS_CreateEnvironment();

        /// <summary>
        /// Takes the raw pointer because it is called from ReleaseHandle, while the handle itself
        /// is being closed; the int result is not read there.
        /// </summary>
        [DllImport(ClipsLibrary, EntryPoint = "DestroyEnvironment")]
        internal static extern int CLIPS_DestroyEnvironment(IntPtr theEnv);

        [DllImport(ClipsLibrary, EntryPoint = "EnvClear")]
        internal static extern void CLIPS_Clear(EnvironmentSystemHandle theEnv);

        [DllImport(ClipsLibrary, EntryPoint = "EnvReset")]
        internal static extern void CLIPS_Reset(EnvironmentSystemHandle theEnv);

        /// <summary>
        /// The int result is the code that the tests find in ExpertSystemException.Code: 0 for a
        /// file that cannot be opened and -1 for a file holding a construct that does not parse.
        /// </summary>
        [DllImport(ClipsLibrary, EntryPoint = "EnvLoad")]
        internal static extern int CLIPS_Load(EnvironmentSystemHandle theEnv, string filename);

        [DllImport(ClipsLibrary, EntryPoint = "EnvLoadFacts")]
        internal static extern RETCODE CLIPS_LoadFacts(EnvironmentSystemHandle theEnv, string filename);

        /// <summary>
        /// Returns the number of rules fired; the tests show that a limit of 2 stops after two
        /// firings even when more are waiting.
        /// </summary>
        [DllImport(ClipsLibrary, EntryPoint = "EnvRun")]
        internal static extern long CLIPS_Run(EnvironmentSystemHandle theEnv, long runLimit);

        /// <summary>
        /// The native side fills returnValue only for the caller to convert into a PrimitiveValue;
        /// a failing RETCODE means the expression did not evaluate.
        /// </summary>
        [DllImport(ClipsLibrary, EntryPoint = "EnvEval")]
        internal static extern RETCODE CLIPS_Eval(EnvironmentSystemHandle theEnv, string expressionString, out DATA_OBJECT returnValue);

        [DllImport(ClipsLibrary, EntryPoint = "EnvBuild")]
        internal static extern RETCODE CLIPS_Build(EnvironmentSystemHandle theEnv, string constructString);

        /// <summary>
        /// The delegates must stay reachable for as long as CLIPS may call them, which is why
        /// Router keeps them in fields instead of passing fresh lambdas.
        /// </summary>
        [DllImport(ClipsLibrary, EntryPoint = "EnvAddRouter")]
        internal static extern int CLIPS_AddRouter(EnvironmentSystemHandle theEnv, string routerName, int priority, QueryDelegate queryFunction, PrintDelegate printFunction, GetcDelegate getcFunction, UngetcDelegate ungetcFunction, ExitDelegate exitFunction);

        [DllImport(ClipsLibrary, EntryPoint = "CommandLoop")]
        internal static extern void CLIPS_CommandLoop(EnvironmentSystemHandle theEnv);

        #endregion

        #region Facts

        [DllImport(ClipsLibrary, EntryPoint = "EnvAssertString")]
        internal static extern IntPtr CLIPS_AssertString(EnvironmentSystemHandle theEnv, string factString);

        [DllImport(ClipsLibrary, EntryPoint = "EnvFactIndex")]
        internal static extern long CLIPS_FactIndex(EnvironmentSystemHandle theEnv, FactSystemHandle fact);

        [DllImport(ClipsLibrary, EntryPoint = "EnvGetFactSlot")]
        internal static extern RETCODE CLIPS_GetFactSlot(EnvironmentSystemHandle theEnv, FactSystemHandle fact, string slotName, out DATA_OBJECT returnValue);

        /// <summary>
        /// Raises the busy count of a fact; SystemHandle.Hold passes this as its retain action,
        /// with the environment and fact as raw pointers.
        /// </summary>
        [DllImport(ClipsLibrary, EntryPoint = "EnvIncrementFactCount")]
        internal static extern void CLIPS_RetainFact(IntPtr theEnv, IntPtr fact);

        [DllImport(ClipsLibrary, EntryPoint = "EnvDecrementFactCount")]
        internal static extern void CLIPS_ReleaseFact(IntPtr theEnv, IntPtr fact);

        #endregion

        #region Instances

        [DllImport(ClipsLibrary, EntryPoint = "EnvMakeInstance")]
        internal static extern IntPtr CLIPS_MakeInstance(EnvironmentSystemHandle theEnv, string makeCommand);

        [DllImport(ClipsLibrary, EntryPoint = "EnvGetInstanceName")]
        internal static extern IntPtr CLIPS_GetInstanceName(EnvironmentSystemHandle theEnv, InstanceSystemHandle instance);

        [DllImport(ClipsLibrary, EntryPoint = "EnvDirectGetSlot")]
        internal static extern void CLIPS_DirectGetSlot(EnvironmentSystemHandle theEnv, InstanceSystemHandle instance, string slotName, out DATA_OBJECT returnValue);

        /// <summary>
        /// The instance counterpart of the fact retain call, taking the same raw pointers.
        /// </summary>
        [DllImport(ClipsLibrary, EntryPoint = "EnvIncrementInstanceCount")]
        internal static extern void CLIPS_RetainInstance(IntPtr theEnv, IntPtr instance);

        [DllImport(ClipsLibrary, EntryPoint = "EnvDecrementInstanceCount")]
        internal static extern void CLIPS_ReleaseInstance(IntPtr theEnv, IntPtr instance);

        #endregion

        #region Multifields

        /// <summary>
        /// Reads a field of a native multifield; its fields follow the multifield's header.
        /// </summary>
        /// <param name="multifield">The native multifield.</param>
        /// <param name="index">The 0-based index of the field.</param>
        /// <returns>The field.</returns>
        internal static field GetMF(IntPtr multifield, long index)
        {
            // The index is not checked against the multifield's length, so callers must keep it
            // below it. If the header took 40 bytes and each field 16, index 2 would read at 40 +
            // 2 * 16 = 72 bytes past the pointer.
            long offset = Marshal.SizeOf<multifield>() + index * Marshal.SizeOf<field>();
            // The field is copied into managed memory, so later changes to the native multifield
            // are not seen in the returned value.
            return PrimitiveValue.PtrToStructure<field>(new IntPtr(multifield.ToInt64() + offset));
        }

        #endregion
    }
}
