// Stand-in for the Boo runtime pieces UnityScript code calls: Boo.Lang.Runtime.RuntimeServices (Coerce, EqualityOperator) and the Boo.Lang namespace.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType == null) return value;
            var fromType = value.GetType();
            if (toType.IsAssignableFrom(fromType)) return value;
            if (IsNumeric(fromType) && IsNumeric(toType))
            {
                var from = Unwrap(value);
                var target = toType.IsEnum ? Enum.GetUnderlyingType(toType) : toType;
                if (IsFloating(Type.GetTypeCode(from.GetType())) && !IsFloating(Type.GetTypeCode(target)) && target != typeof(decimal))
                    from = Math.Truncate(Convert.ToDouble(from));
                if (target == typeof(char)) from = Convert.ToInt64(from);
                var converted = Convert.ChangeType(from, target);
                return toType.IsEnum ? Enum.ToObject(toType, converted) : converted;
            }
            var conversion = FindConversion(toType, fromType, toType) ?? FindConversion(fromType, fromType, toType);
            if (conversion != null) return conversion.Invoke(null, new[] { value });
            return value;
        }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if (lhs == null) return rhs.Equals(lhs);
            if (rhs == null) return lhs.Equals(rhs);
            var lt = lhs.GetType();
            var rt = rhs.GetType();
            if (IsNumeric(lt) && IsNumeric(rt))
            {
                var lc = Type.GetTypeCode(lt);
                var rc = Type.GetTypeCode(rt);
                if (IsFloating(lc) || IsFloating(rc)) return ToDouble(lhs) == ToDouble(rhs);
                return ToDecimal(lhs) == ToDecimal(rhs);
            }
            var la = lhs as System.Array;
            var ra = rhs as System.Array;
            if (la != null && ra != null)
            {
                if (la.Length != ra.Length) return false;
                for (int i = 0; i < la.Length; i++)
                    if (!EqualityOperator(la.GetValue(i), ra.GetValue(i))) return false;
                return true;
            }
            return lhs.Equals(rhs) || rhs.Equals(lhs);
        }

        static bool IsNumeric(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        static bool IsFloating(TypeCode code)
        {
            return code == TypeCode.Single || code == TypeCode.Double;
        }

        static object Unwrap(object value)
        {
            if (value is char) return (int)(char)value;
            if (value is bool) return (bool)value ? 1 : 0;
            var type = value.GetType();
            if (type.IsEnum) return Convert.ChangeType(value, Enum.GetUnderlyingType(type));
            return value;
        }

        static double ToDouble(object value)
        {
            return Convert.ToDouble(Unwrap(value));
        }

        static decimal ToDecimal(object value)
        {
            return Convert.ToDecimal(Unwrap(value));
        }

        static MethodInfo FindConversion(Type owner, Type fromType, Type toType)
        {
            foreach (var method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (method.Name != "op_Implicit" && method.Name != "op_Explicit") continue;
                if (method.ReturnType != toType) continue;
                var parameters = method.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(fromType)) return method;
            }
            return null;
        }
    }
}
