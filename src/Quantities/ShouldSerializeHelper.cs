/*
 * Extension checks that decide whether a value holds data worth writing out: a Quantity needs a
 * non-null instance with a finite value, and a double must not be NaN, infinite or a double
 * extreme. Nullable wrappers need a value first; a point needs one serializable coordinate for
 * ShouldSerialize, but both for ShouldSerializeBothRequired.
 */
namespace Rendario.Common.Quantities
{
    public static class ShouldSerializeHelper
    {
        public static bool ShouldSerialize(this Quantity value)
        {
            return value != null && ShouldSerialize(value.Value);
        }

        public static bool ShouldSerializeBothRequired<TT>(this Point<TT>? value)
            where TT : Quantity, new()
        {
            return value.HasValue && value.Value.ShouldSerializeBothRequired();
        }

        public static bool ShouldSerializeBothRequired<TT>(this Point<TT> value)
            where TT : Quantity, new()
        {
            return value.X.ShouldSerialize() && value.Y.ShouldSerialize();
        }

        public static bool ShouldSerialize<TT>(this Point<TT>? value)
            where TT : Quantity, new()
        {
            return value.HasValue && value.Value.ShouldSerialize();
        }

        public static bool ShouldSerialize<TT>(this Point<TT> value) 
            where TT : Quantity, new()
        {
            return value.X.ShouldSerialize() || value.Y.ShouldSerialize();
        }

        public static bool ShouldSerialize(this double? value)
        {
            return value.HasValue && value.Value.ShouldSerialize();
        }

        public static bool ShouldSerialize(this double value)
        {
            // The strict comparisons also exclude double.MinValue and double.MaxValue themselves.
            return !double.IsNaN(value) && !double.IsInfinity(value) && double.MinValue < value
                   && value < double.MaxValue;
        }

        public static bool ShouldSerialize(this string value)
        {
            // Whitespace-only text counts as empty.
            return !string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(value.Trim());
        }
    }
}
