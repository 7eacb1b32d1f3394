using System;
using System.Globalization;
using Zallarel.ExpertSystem.Interop;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// Holds a CLIPS floating-point value.
    /// </summary>
    public sealed class FloatValue : PrimitiveValue, IConvertible
    {
        #region Initialize

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatValue"/> class.
        /// </summary>
        public FloatValue()
            : base(0.0d)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatValue"/> class with the specified value.
        /// </summary>
        /// <param name="value">The new formatted value.</param>
        public FloatValue(double value)
            : base(value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatValue"/> class with unmanaged location.
        /// </summary>
        /// <param name="value">The unmanaged location.</param>
        internal FloatValue(IntPtr value)
            : this()
        {
            // The pointer addresses a native float hash node; only its contents field is copied
            // into managed memory.
            floatHashNode node = PrimitiveValue.PtrToStructure<floatHashNode>(value);
            this._value = node.contents;
        }
        #endregion

        /// <summary>
        /// Converts the value of the specified instance to a <see cref="System.Double"/> equivalent. 
        /// </summary>
        /// <param name="value">The specified instance.</param>
        /// <returns></returns>
        public static implicit operator double(FloatValue value)
        {
            // The stored value is boxed as a double, so this unbox cast needs the value set by a
            // FloatValue constructor.
            return (double)value._value;
        }

        /// <summary>
        /// Converts the current instance data to its <see cref="System.String"/> form as CLIPS prints a float:
        /// 15 significant digits, with a decimal point where there is no exponent.
        /// </summary>
        /// <returns>The printed float, such as 3.0 or 2.5.</returns>
        public override string ToString()
        {
            double value = (double)this._value;
            string text = value.ToString("G15", CultureInfo.InvariantCulture);
            return double.IsFinite(value) && text.IndexOfAny(new[] { '.', 'E' }) < 0 ? text + ".0" : text;
        }

        TypeCode IConvertible.GetTypeCode()
        {
            return TypeCode.Double;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            // Uses Convert's rules for double: zero gives false, any other value gives true.
            return Convert.ToBoolean(this._value);
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            // Convert rounds to the nearest integer and throws OverflowException outside 0 to 255;
            // the same applies to the other integral conversions.
            return Convert.ToByte(this._value);
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            // Convert does not support double to char and always throws InvalidCastException here.
            return Convert.ToChar(this._value);
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            // No meaningful date mapping exists for a float, so this conversion always throws.
            throw new InvalidCastException(SR.InvalidCast_FromToFormat("FloatValue", "DateTime"));
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(this._value);
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return (double)this._value;
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(this._value);
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(this._value);
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(this._value);
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(this._value);
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(this._value);
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return Convert.ToString(this._value, provider);
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            return Convert.ChangeType(this._value, conversionType, provider);
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(this._value);
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(this._value);
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(this._value);
        }
    }
}
