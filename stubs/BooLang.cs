// Boo.Lang and Boo.Lang.Runtime, the Boo runtime that decompiled UnityScript calls: Hash and RuntimeServices as called
using System;
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
				return true;
			if (lhs == null)
				return rhs.Equals(lhs);
			if (rhs == null)
				return lhs.Equals(rhs);
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			if (value is IConvertible && toType.IsPrimitive)
				return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		private static bool IsNumber(object o)
		{
			switch (Type.GetTypeCode(o.GetType())) {
			case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
			case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
			case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
				return true;
			}
			return false;
		}
	}
}
