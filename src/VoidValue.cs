namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// Stands for the result of a CLIPS function that returns no value; it prints as nothing.
    /// </summary>
    public sealed class VoidValue : PrimitiveValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VoidValue"/> class.
        /// </summary>
        public VoidValue()
            : base(null)
        {
        }
    }
}
