// Stand-in for Xamarin.Android's Android.Runtime.RegisterAttribute: names the Java class, method or
// field a managed member stands for. The stand-in's JNIEnv finds the Java side of a class by it.
using System;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector) : this (name)
		{
		}

		public string Name { get; }

		public bool DoNotGenerateAcw { get; set; }
	}
}
