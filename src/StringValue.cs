using System;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// Holds a CLIPS string value.
    /// </summary>
    public sealed class StringValue : SymbolValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringValue"/> class with a native pointer.
        /// </summary>
        /// <param name="value">The native pointer.</param>
        internal StringValue(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Implicitly converts the current instance data to its equivalent <see cref="System.String"/> enclosed with ".
        /// </summary>
        /// <returns>A <see cref="System.String"/> enclosed with ".</returns>
        public override string ToString()
        {
            // Wraps the symbol text in double quotes, so the string abc prints as "abc".
            return string.Format("\"{0}\"", base.ToString());
        }
    }
}
