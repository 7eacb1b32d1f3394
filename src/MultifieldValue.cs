using System.Collections;
using System.Collections.Generic;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// Holds a CLIPS multifield value: its fields in order.
    /// </summary>
    public sealed class MultifieldValue : PrimitiveValue, IReadOnlyList<PrimitiveValue>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MultifieldValue"/> class with the specified fields.
        /// </summary>
        /// <param name="fields">The fields in order.</param>
        public MultifieldValue(List<PrimitiveValue> fields)
            : base(fields)
        {
        }

        /// <summary>
        /// Gets the number of fields.
        /// </summary>
        public int Count
        {
            get { return this.Fields.Count; }
        }

        /// <summary>
        /// Gets the field at the specified 0-based index.
        /// </summary>
        /// <param name="index">The index of the field.</param>
        /// <returns>The field.</returns>
        public PrimitiveValue this[int index]
        {
            get { return this.Fields[index]; }
        }

        /// <summary>
        /// Gets the fields that the base value holds.
        /// </summary>
        private List<PrimitiveValue> Fields
        {
            get { return (List<PrimitiveValue>)this._value; }
        }

        /// <summary>
        /// Returns an enumerator over the fields in order.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<PrimitiveValue> GetEnumerator()
        {
            return this.Fields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Converts the current instance data to its fields as CLIPS prints them, enclosed with ( and ).
        /// </summary>
        /// <returns>A <see cref="System.String"/> enclosed with ( and ).</returns>
        public override string ToString()
        {
            return string.Format("({0})", string.Join(" ", this.Fields));
        }
    }
}
