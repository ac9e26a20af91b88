// Replacement (not the Boo runtime): the members of Boo.Lang.Runtime.RuntimeServices that the
// UnityScript-compiled scripts call, with UnityScript's meaning.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>The value converted to the type (null stays null).</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
            throw new InvalidCastException($"Cannot cast from '{value.GetType()}' to '{toType}'.");
        }

        /// <summary>Value equality; numbers compare across types, and a value is never equal to null.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs;
            if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs.Equals(rhs);
        }

        /// <summary>String + anything joins the text of both.</summary>
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}
