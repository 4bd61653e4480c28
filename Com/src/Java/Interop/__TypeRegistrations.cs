/*
 * Registers no Java package mappings and resolves Java type names to .NET types through
 * TypeManager.
 */
using System;
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;

namespace Java.Interop {
	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[] {
					},
					new Converter<string,Type>[] {
					}
			);
		}

		private static Type Lookup (string[] mappings, string javaType)
		{
			var r = TypeManager.LookupTypeMapping (mappings, javaType);
			// A missing mapping yields null instead of an exception.
			if (r == null)
				return null;
			return Type.GetType (r);
		}
	}
}
