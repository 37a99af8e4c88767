// Stand-in for Boo's runtime services (Boo.Lang.Runtime), which no registry serves here: not Boo's
// code, only the members that the game's converted scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The value as the type, converting where it is not one already.</summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value, toType);
		}
	}
}
