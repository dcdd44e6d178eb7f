using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an amount of substance, internally always expressed in Mole.
    /// </summary>
    [Serializable]
    public class AmountOfSubstance : Quantity
    {
        /// <summary>
        /// The unit every AmountOfSubstance is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Mole;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AmountOfSubstance"/> class with no value.
        /// </summary>
        public AmountOfSubstance() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AmountOfSubstance"/> class with no value. It is private,
        /// not internal, so that new AmountOfSubstance(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private AmountOfSubstance(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AmountOfSubstance"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Mole.</param>
        public AmountOfSubstance(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal AmountOfSubstance(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public AmountOfSubstance(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(amountOfSubstance: this.Exponent); }
        }

        #endregion
    }
}
