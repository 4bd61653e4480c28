// Stand-in for Xamarin.Android's Java.Interop.TypeManager: keeps the Java-package-to-managed-type
// mappings each bound part registers, and, as Xamarin's runtime does, calls a part's
// Java.Interop.__TypeRegistrations.RegisterPackages when that part is loaded.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Java.Interop
{
	public static class TypeManager
	{
		static readonly List<KeyValuePair<string, Converter<string, Type>>> packages = new List<KeyValuePair<string, Converter<string, Type>>> ();

#pragma warning disable CA2255 // the stand-in is the runtime here
		[ModuleInitializer]
#pragma warning restore CA2255
		internal static void RegisterLoadedParts ()
		{
			AppDomain.CurrentDomain.AssemblyLoad += (sender, e) => RegisterPart (e.LoadedAssembly);
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ())
				RegisterPart (assembly);
		}

		static void RegisterPart (Assembly assembly)
		{
			assembly.GetType ("Java.Interop.__TypeRegistrations", false)
				?.GetMethod ("RegisterPackages", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
				?.Invoke (null, null);
		}

		public static void RegisterPackages (string [] packages, Converter<string, Type> [] lookups)
		{
			lock (TypeManager.packages) {
				for (int i = 0; i < packages.Length; i++)
					TypeManager.packages.Add (new KeyValuePair<string, Converter<string, Type>> (packages [i], lookups [i]));
			}
		}

		// mappings holds "java/class/Name:Managed.Type, Assembly" entries.
		public static string LookupTypeMapping (string [] mappings, string javaType)
		{
			foreach (var mapping in mappings)
				if (mapping.Length > javaType.Length && mapping [javaType.Length] == ':' && mapping.StartsWith (javaType, StringComparison.Ordinal))
					return mapping.Substring (javaType.Length + 1);
			return null;
		}

		// The managed type registered for a Java class name, or null.
		internal static Type FindManagedType (string javaType)
		{
			if (javaType == null)
				return null;
			var package = javaType.Substring (0, Math.Max (0, javaType.LastIndexOf ('/')));
			lock (packages) {
				foreach (var p in packages)
					if (p.Key == package && p.Value (javaType) is Type type)
						return type;
			}
			return null;
		}
	}
}
