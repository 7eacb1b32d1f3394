using System;
using Zallarel.ExpertSystem.Interop;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// Holds a CLIPS integer value.
    /// </summary>
    public sealed class IntegerValue : PrimitiveValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerValue"/> class with unmanaged location.
        /// </summary>
        /// <param name="value">The native integer hash node.</param>
        internal IntegerValue(IntPtr value)
            : base(null)
        {
            integerHashNode node = PrimitiveValue.PtrToStructure<integerHashNode>(value);
            this._value = node.contents;
        }

        /// <summary>
        /// Converts the value of the specified instance to a <see cref="System.Int64"/> equivalent.
        /// </summary>
        /// <param name="value">The specified instance.</param>
        /// <returns>The integer.</returns>
        public static implicit operator long(IntegerValue value)
        {
            return (long)value._value;
        }
    }
}
