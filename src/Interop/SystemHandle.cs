using System;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem.Interop
{
    /// <summary>
    /// The base of the handles of native CLIPS pointers. A handle made from an environment keeps
    /// that environment alive until it is released itself.
    /// </summary>
    internal abstract class SystemHandle : SafeHandle
    {
        #region Fields

        /// <summary>
        /// The environment that the pointer belongs to, while this handle holds it.
        /// </summary>
        private EnvironmentSystemHandle _environment;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemHandle"/> class with no pointer.
        /// </summary>
        protected SystemHandle()
            : base(IntPtr.Zero, true)
        {
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether the handle holds no pointer.
        /// </summary>
        public override bool IsInvalid
        {
            get { return this.handle == IntPtr.Zero; }
        }

        /// <summary>
        /// Gets or sets the native pointer, null when there is none. Clearing it also gives back
        /// the environment that <see cref="Hold"/> took.
        /// </summary>
        protected IntPtr? Handle
        {
            get
            {
                return this.IsInvalid ? (IntPtr?)null : this.handle;
            }

            set
            {
                this.SetHandle(value ?? IntPtr.Zero);
                if (value == null && this._environment != null)
                {
                    this._environment.DangerousRelease();
                    this._environment = null;
                }
            }
        }

        /// <summary>
        /// Gets the native pointer of the environment that this handle holds.
        /// </summary>
        protected IntPtr Owner
        {
            get { return this._environment.DangerousGetHandle(); }
        }

        #region Implementation

        /// <summary>
        /// Keeps the environment alive until the pointer is cleared, and raises the pointer's busy count.
        /// </summary>
        /// <param name="theEnv">The environment that the pointer belongs to.</param>
        /// <param name="retain">The native call that raises the busy count.</param>
        protected void Hold(EnvironmentSystemHandle theEnv, Action<IntPtr, IntPtr> retain)
        {
            bool added = false;
            theEnv.DangerousAddRef(ref added);
            this._environment = theEnv;
            retain(this.Owner, this.handle);
        }

        /// <summary>
        /// Makes a native call that gives a pointer.
        /// </summary>
        /// <param name="call">The native call.</param>
        /// <returns>The pointer.</returns>
        /// <exception cref="ExpertSystemException">The call gave a null pointer.</exception>
        protected IntPtr SysCall(Func<IntPtr> call)
        {
            IntPtr pointer = call();
            if (pointer == IntPtr.Zero)
            {
                throw new ExpertSystemException(0, SR.SystemHandle_NullPointer);
            }

            return pointer;
        }

        #endregion
    }
}
