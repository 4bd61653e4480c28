// Stand-in for Xamarin.Android's Java.Interop.ExportFieldAttribute: marks the static method whose
// result is a Java field (the parcelable CREATOR); the stand-in reads it when parcelling extras.
using System;

namespace Java.Interop
{
	[AttributeUsage (AttributeTargets.Method)]
	public sealed class ExportFieldAttribute : Attribute
	{
		public ExportFieldAttribute (string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
