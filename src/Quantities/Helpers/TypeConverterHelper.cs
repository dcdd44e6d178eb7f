/*
 * Parses a string into a requested type by finding, through reflection, a public TryParse(string,
 * out T) on that type and invoking it. String and Nullable<T> targets get shortcuts. The object
 * and generic overloads take the same steps but hand back different defaults on failure, with
 * GetDefault supplying the object version's.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Rendario.Common.Quantities.Helpers
{
    public static class TypeConverterHelper
    {
        public static bool TryConvertValue(string stringValue, Type targetType, out object convertedValue)
        {
            if (targetType == typeof (string))
            {
                convertedValue = Convert.ChangeType(stringValue, targetType);
                return true;
            }

            // For a Nullable<T> target, a null or empty string counts as success and yields null.
            // Any other string is parsed as the underlying type, so an int? target uses
            // int.TryParse.
            if (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof (Nullable<>))
            {
                if (String.IsNullOrEmpty(stringValue))
                {
                    convertedValue = GetDefault(targetType);
                    return true;
                }
                targetType = new NullableConverter(targetType).UnderlyingType;
            }

            Type[] parameterTypes = new[] {typeof (string), targetType.MakeByRefType()};
            // GetMethod with a type array finds only a public method with exactly these
            // parameters; a type without one ends in false.
            MethodInfo tryParseMethod = targetType.GetMethod("TryParse", parameterTypes);

            if (tryParseMethod == null)
            {
                convertedValue = GetDefault(targetType);
                return false;
            }

            // The null slot receives the out argument when Invoke returns, so "42" for int leaves
            // a boxed 42 there.
            object[] args = new object[] {stringValue, null};
            if (!(bool) tryParseMethod.Invoke(null, args))
            {
                // For a Nullable<T> target this is the underlying type's default, so "abc" for
                // int? gives a boxed 0, where the generic overload gives null.
                convertedValue = GetDefault(targetType);
                return false;
            }

            convertedValue = args[1];
            return true;
        }

        public static bool TryConvertValue<T>(string stringValue, out T convertedValue)
        {
            Type targetType = typeof (T);
            if (targetType == typeof (string))
            {
                convertedValue = (T) Convert.ChangeType(stringValue, typeof (T));
                return true;
            }

            if (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof (Nullable<>))
            {
                if (String.IsNullOrEmpty(stringValue))
                {
                    convertedValue = default(T);
                    return true;
                }
                targetType = new NullableConverter(targetType).UnderlyingType;
            }

            Type[] parameterTypes = new[] { typeof(string), targetType.MakeByRefType() };
            MethodInfo tryParseMethod = targetType.GetMethod("TryParse", parameterTypes);

            if (tryParseMethod == null)
            {
                convertedValue = default(T);
                return false;
            }

            object[] args = new object[] { stringValue, null };
            if (!(bool)tryParseMethod.Invoke(null, args))
            {
                convertedValue = default(T);
                return false;
            }

            convertedValue = (T)args[1];
            return true;
        }

        public static object GetDefault(Type type)
        {
            // Activator.CreateInstance zero-fills a value type, and for a Nullable<T> type it
            // returns null.
            if (type.IsValueType)
                return Activator.CreateInstance(type);
            return null;
        }
    }
}
