// Stand-in for Boo's runtime (Boo.Lang): the equality operator the scripts call.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>a == b through an == overload of either operand's runtime type, else Equals.</summary>
		public static bool EqualityOperator (object a, object b)
		{
			foreach (object o in new[] { a, b }) {
				for (Type t = o?.GetType(); t != null; t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)) {
						ParameterInfo[] p = m.GetParameters();
						if (m.Name == "op_Equality" && p.Length == 2 && Fits(p[0].ParameterType, a) && Fits(p[1].ParameterType, b))
							return (bool)m.Invoke(null, new[] { a, b });
					}
				}
			}
			return Equals(a, b);
		}

		static bool Fits (Type t, object v) => v == null ? !t.IsValueType : t.IsInstanceOfType(v);
	}
}
