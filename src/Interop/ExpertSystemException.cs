using System;

namespace Zallarel.ExpertSystem.Interop
{
    /// <summary>
    /// Thrown when a native CLIPS call fails; keeps the code that the call gave.
    /// </summary>
    public class ExpertSystemException : Exception
    {
        /// <summary>
        /// The native code.
        /// </summary>
        private readonly int _code;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpertSystemException"/> class.
        /// </summary>
        /// <param name="code">The code that the native call gave.</param>
        /// <param name="message">The message.</param>
        public ExpertSystemException(int code, string message)
            : base(message)
        {
            this._code = code;
        }

        /// <summary>
        /// Gets the code that the native call gave.
        /// </summary>
        public int Code
        {
            get { return this._code; }
        }
    }
}
