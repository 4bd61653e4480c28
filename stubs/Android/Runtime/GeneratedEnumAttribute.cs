// Stand-in for Xamarin.Android's Android.Runtime.GeneratedEnumAttribute: marks an int of the Java
// API that the binding turned into an enum.
using System;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}
}
