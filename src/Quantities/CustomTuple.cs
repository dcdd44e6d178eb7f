namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A pair of values, such as the two coordinates that a Circle calculates.
    /// </summary>
    public class CustomTuple<T1, T2>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomTuple{T1, T2}"/> class.
        /// </summary>
        public CustomTuple(T1 item1, T2 item2)
        {
            this.Item1 = item1;
            this.Item2 = item2;
        }

        /// <summary>
        /// Gets the first item.
        /// </summary>
        public T1 Item1 { get; private set; }

        /// <summary>
        /// Gets the second item.
        /// </summary>
        public T2 Item2 { get; private set; }
    }
}
