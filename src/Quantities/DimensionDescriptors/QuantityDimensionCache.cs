/*
 * On first use, reflection over this assembly builds tables that map each dimension and each unit
 * to the concrete Quantity subclass carrying it. QuantityTypeFrom and QuantityFrom(dimension,
 * value) look types up by dimension. QuantityFrom(Quantity, value) looks up by unit, then tries a
 * fixed set of special units, then a prefixed unit's base form, and last rebuilds a plain or
 * derived quantity with the new value. QuantityFrom(Quantity) leaves any quantity with a
 * dimensionless part untouched.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Rendario.Common.Types;

namespace Rendario.Common.Quantities.DimensionDescriptors
{
    public static class QuantityDimensionCache
    {
        private static readonly Dictionary<QuantityDimension, Type> CurrentQuantitiesDictionary;
        private static readonly Dictionary<Unit, Type> CurrentQuantitiesUnitDictionary;
        private static readonly Dictionary<Type, QuantityDimension> CurrentDimensionsDictionary;

        static QuantityDimensionCache()
        {
            CurrentQuantitiesDictionary = new Dictionary<QuantityDimension, Type>();
            CurrentQuantitiesUnitDictionary = new Dictionary<Unit, Type>();
            CurrentDimensionsDictionary = new Dictionary<Type, QuantityDimension>();

            foreach (
                Type quantityType in
                    Assembly.GetExecutingAssembly().GetTypes().Where(quantityType => quantityType.IsSubclassOf(
                        typeof (
                            Quantity))).Where(
                            quantityType =>
                            quantityType != typeof (DerivedQuantity))
                        .Where(quantityType => !quantityType.IsAbstract))
            {
                // Every concrete Quantity subclass other than DerivedQuantity needs a
                // parameterless constructor, public or not, because an instance is created here
                // just to read its Dimension and Unit.
                var qt = (Quantity) Activator.CreateInstance(quantityType, true);
                // Dimensionless types are not registered, so their units reach the special cases
                // in QuantityFrom(Quantity, double).
                if (!qt.Dimension.IsDimensionless)
                {
                    // Add throws on a duplicate key, so two types sharing a dimension or a unit
                    // make this static constructor fail, and every later use of the class then
                    // throws TypeInitializationException.
                    CurrentQuantitiesDictionary.Add(qt.Dimension, quantityType);
                    CurrentDimensionsDictionary.Add(quantityType, qt.Dimension);
                    CurrentQuantitiesUnitDictionary.Add(qt.Unit, quantityType);
                }
            }
        }

        public static Type QuantityTypeFrom(QuantityDimension dimension)
        {
            if (dimension == null)
            {
                throw new ArgumentNullException("dimension");
            }

            try
            {
                return CurrentQuantitiesDictionary[dimension];
            }
            catch (KeyNotFoundException e)
            {
                // The lookup's KeyNotFoundException travels along as the inner exception.
                throw new QuantityNotFoundException("Couldn't Find the quantity dimension in the dimensions Hash Key.", e);
            }
        }

        /// <summary>
        /// An unnamed derived quantity is searched recursively. A named one is checked only one
        /// level into its own internal quantities, and a plain quantity by its own dimension. In
        /// the last two cases the first dimensionless hit ends the loop. After a recursive hit the
        /// loop goes on, but |= keeps the result true.
        /// </summary>
        private static bool HasDimensionLess(DerivedQuantity qt)
        {
            bool hasDimensionLess = false;

            foreach (Quantity item in qt.InternalQuantities)
            {
                if (item is DerivedQuantity && !((DerivedQuantity) item).IsNamedQuantity)
                {
                    hasDimensionLess |= HasDimensionLess((DerivedQuantity) item);
                }
                else
                {
                    if (item is DerivedQuantity)
                    {
                        hasDimensionLess |=
                            ((DerivedQuantity) item).InternalQuantities.Any(internalQuantity => internalQuantity.Dimension.IsDimensionless);
                    }
                    else
                    {
                        hasDimensionLess |= item.Dimension.IsDimensionless;
                    }
                    if (hasDimensionLess)
                    {
                        break;
                    }
                }
            }

            return hasDimensionLess;
        }

        public static Quantity QuantityFrom(Quantity quantity)
        {
            if (quantity == null)
            {
                throw new ArgumentNullException("quantity");
            }

            // A derived quantity with any dimensionless part is returned as the same instance, so
            // its composition is kept.
            if (quantity is DerivedQuantity && HasDimensionLess((DerivedQuantity) quantity))
            {
                return quantity;
            }

            if (CurrentQuantitiesDictionary.ContainsKey(quantity.Dimension))
            {
                return QuantityFrom(quantity.Dimension, quantity.Value);
            }

            return quantity;
        }

        public static Quantity QuantityFrom(QuantityDimension dimension, double newValue)
        {
            // The registered type needs a public constructor taking one double.
            return (Quantity) Activator.CreateInstance(QuantityTypeFrom(dimension), newValue);
        }

        public static Quantity QuantityFrom(Unit unit, double newValue)
        {
            return QuantityFrom(new Quantity(newValue, unit), newValue);
        }

        public static Quantity QuantityFrom(Quantity quantity, double newValue)
        {
            object newObj = null;
            Unit unit = quantity.Unit;
            if (CurrentQuantitiesUnitDictionary.ContainsKey(unit))
            {
                newObj = Activator.CreateInstance(CurrentQuantitiesUnitDictionary[unit], newValue);
            }
            else
            {
                // Units with no registered type are matched against a fixed list of special units,
                // each with its own quantity type.
                if (unit == Unit.Radian)
                {
                    return new Angle(newValue);
                }
                if (unit == Unit.DegreeAngle)
                {
                    return new Angle(newValue, AngleUnit.Degrees);
                }
                if (unit == Unit.Steradian)
                {
                    return new SolidAngle(newValue);
                }
                if (unit == Unit.ElectronVolt)
                {
                    return new ElectronVolt(newValue);
                }
                if (unit == Unit.Percent)
                {
                    return new Percent(newValue);
                }
                if (unit == Unit.Decibel)
                {
                    return new Magnitude(newValue);
                }

                // For a PrefixExponent above 1, the code looks up a Unit built from the same
                // Symbol and 1. If a type is found, it is created through a non-public constructor
                // taking the exponent and wrapped in a DerivedQuantity with the new value.
                if (unit.PrefixExponent > 1)
                {
                    var u = new Unit(unit.Symbol, 1);
                    if (CurrentQuantitiesUnitDictionary.ContainsKey(u))
                    {
                        var quant = (Quantity) Activator.CreateInstance(CurrentQuantitiesUnitDictionary[u]
                                                                            , BindingFlags.NonPublic | BindingFlags.Instance
                                                                            , null
                                                                            , new object[] {unit.PrefixExponent}
                                                                            , CultureInfo.CurrentCulture);
                        newObj = new DerivedQuantity(newValue, new[] {quant});
                    }
                    else
                    {
                        if (quantity is DerivedQuantity)
                        {
                            newObj = new DerivedQuantity(newValue, ((DerivedQuantity) quantity).InternalQuantities);
                        }
                        else
                        {
                            newObj = new Quantity(newValue, unit);
                        }
                    }
                }
                else
                {
                    // When no type matches, a derived quantity keeps its internal quantities and a
                    // plain one keeps its unit; only the value changes.
                    if (quantity is DerivedQuantity)
                    {
                        newObj = new DerivedQuantity(newValue, ((DerivedQuantity) quantity).InternalQuantities);
                    }
                    else
                    {
                        newObj = new Quantity(newValue, unit);
                    }
                }
            }
            return (Quantity) newObj;
        }
    }
}
