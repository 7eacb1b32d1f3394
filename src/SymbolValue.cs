using System;
using System.Runtime.InteropServices;
using Zallarel.ExpertSystem.Interop;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// Holds a CLIPS symbol value.
    /// </summary>
    public class SymbolValue : PrimitiveValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolValue"/> class with a native pointer.
        /// </summary>
        /// <param name="value">The native symbol hash node.</param>
        internal SymbolValue(IntPtr value)
            : base(null)
        {
            symbolHashNode node = PrimitiveValue.PtrToStructure<symbolHashNode>(value);
            this._value = Marshal.PtrToStringAnsi(node.contents);
        }
    }
}
