using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// The base of every CLIPS value that the environment hands back.
    /// </summary>
    public abstract class PrimitiveValue : IDisposable
    {
        #region Fields

        /// <summary>
        /// The managed value, or the handle of the native object that the value stands for.
        /// </summary>
        protected object _value;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveValue"/> class with the specified value.
        /// </summary>
        /// <param name="value">The managed value or native handle.</param>
        protected PrimitiveValue(object value)
        {
            this._value = value;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Converts the value to its <see cref="System.String"/> form as CLIPS prints it.
        /// </summary>
        /// <returns>The printed form of the value.</returns>
        public override string ToString()
        {
            return Convert.ToString(this._value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Releases what the value holds of the native environment.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Releases what the value holds; the base holds nothing native.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Copies a native structure into managed memory.
        /// </summary>
        /// <typeparam name="T">The structure type.</typeparam>
        /// <param name="value">The unmanaged location.</param>
        /// <returns>The copied structure.</returns>
        internal static T PtrToStructure<T>(IntPtr value) where T : struct
        {
            return Marshal.PtrToStructure<T>(value);
        }

        #endregion
    }
}
