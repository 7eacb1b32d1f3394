using System;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// Holds a CLIPS instance-name value.
    /// </summary>
    public sealed class InstanceNameValue : SymbolValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceNameValue"/> class with a native pointer.
        /// </summary>
        /// <param name="value">The native symbol hash node of the name.</param>
        internal InstanceNameValue(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Converts the current instance data to its equivalent <see cref="System.String"/> enclosed with [ and ].
        /// </summary>
        /// <returns>A <see cref="System.String"/> enclosed with [ and ].</returns>
        public override string ToString()
        {
            return string.Format("[{0}]", base.ToString());
        }
    }
}
