// Stand-in for Xamarin.Android's Android.Runtime.JNIEnv. There is no Java VM here: the "Java side"
// is C# in this assembly (classes marked [Register ("jni/ClassName")], see JavaSide/), and a JNI
// handle is a key into an in-process table of Java objects, classes, method ids and field ids.
// Strings get local refs (freed by DeleteLocalRef); every other object keeps one handle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	public static class JNIEnv
	{
		class Ref
		{
			public object Value;
			public Java.Lang.Object Peer;
			public bool Local;
		}

		const BindingFlags Instance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		const BindingFlags Static = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, Ref> refs = new Dictionary<IntPtr, Ref> ();
		static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr> (ReferenceEqualityComparer.Instance);
		static long lastHandle;
		static Dictionary<string, Type> javaClasses;

		// The object table

		internal static IntPtr Register (object value)
		{
			if (value == null)
				return IntPtr.Zero;
			lock (gate) {
				if (handles.TryGetValue (value, out var handle))
					return handle;
				handle = NewRef (value, false);
				handles [value] = handle;
				return handle;
			}
		}

		static IntPtr NewRef (object value, bool local)
		{
			lock (gate) {
				var handle = (IntPtr) (++lastHandle);
				refs [handle] = new Ref { Value = value, Local = local };
				return handle;
			}
		}

		static Ref Get (IntPtr handle)
		{
			lock (gate) {
				if (refs.TryGetValue (handle, out var r))
					return r;
			}
			throw new ArgumentException ("JNI handle 0x" + handle.ToString ("x") + " is not valid.");
		}

		internal static object ValueOf (IntPtr handle)
		{
			return handle == IntPtr.Zero ? null : Get (handle).Value;
		}

		// A managed peer takes the handle over: it becomes a lasting (global) reference.
		internal static void SetPeer (IntPtr handle, Java.Lang.Object peer)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (gate) {
				var r = Get (handle);
				r.Peer = peer;
				r.Local = false;
			}
		}

		internal static Java.Lang.Object PeerOf (IntPtr handle, Type type)
		{
			var r = Get (handle);
			if (type.IsInstanceOfType (r.Peer))
				return r.Peer;
			return r.Value as Java.Lang.Object;
		}

		internal static void Release (IntPtr handle)
		{
			lock (gate) {
				if (refs.Remove (handle, out var r) && !r.Local)
					handles.Remove (r.Value);
			}
		}

		// What Java's Object.toString gives.
		internal static string ToJavaString (IntPtr handle)
		{
			var value = ValueOf (handle);
			if (value == null || value is string)
				return (string) value;
			var register = value.GetType ().GetCustomAttribute<RegisterAttribute> ();
			var name = register == null ? value.GetType ().FullName : register.Name.Replace ('/', '.');
			return name + "@" + value.GetHashCode ().ToString ("x");
		}

		internal static string ClassNameOf (IntPtr handle)
		{
			return ValueOf (handle)?.GetType ().GetCustomAttribute<RegisterAttribute> ()?.Name;
		}

		static IntPtr ToJni (object value)
		{
			if (value is string s)
				return NewString (s);
			return Register (value);
		}

		/// <summary>
		/// Returns the peer's own lasting handle instead of the new local reference Xamarin.Android
		/// makes, so a later DeleteLocalRef on it does nothing here, since that handle is not
		/// marked local.
		/// </summary>
		public static IntPtr ToLocalJniHandle (Java.Lang.Object value)
		{
			return value == null ? IntPtr.Zero : value.Handle;
		}

		public static void DeleteLocalRef (IntPtr jobject)
		{
			lock (gate) {
				if (refs.TryGetValue (jobject, out var r) && r.Local)
					refs.Remove (jobject);
			}
		}

		public static IntPtr NewString (string text)
		{
			return text == null ? IntPtr.Zero : NewRef (text, true);
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var s = ValueOf (value)?.ToString ();
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (value);
			return s;
		}

		// Classes, methods and fields

		static Type FindJavaClass (string name)
		{
			lock (gate) {
				javaClasses ??= typeof (JNIEnv).Assembly.GetTypes ()
					.Where (t => t.GetCustomAttribute<RegisterAttribute> (false) != null)
					.ToDictionary (t => t.GetCustomAttribute<RegisterAttribute> (false).Name);
			}
			javaClasses.TryGetValue (name, out var type);
			return type;
		}

		public static IntPtr FindClass (string classname)
		{
			var type = FindJavaClass (classname);
			if (type == null)
				throw new InvalidOperationException ("java.lang.NoClassDefFoundError: " + classname);
			return Register (type);
		}

		public static IntPtr FindClass (string className, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (className);
			return cachedJniClassHandle;
		}

		static int ParameterCount (string signature)
		{
			int count = 0;
			for (int i = 1; signature [i] != ')'; i++) {
				while (signature [i] == '[')
					i++;
				if (signature [i] == 'L')
					i = signature.IndexOf (';', i);
				count++;
			}
			return count;
		}

		/// <summary>
		/// Takes the first constructor or method with the right name and parameter count and never
		/// checks parameter or return types as JNI does, so overloads with the same count cannot be
		/// told apart; for example "(Ljava/lang/String;[I)V" counts 2: the L jumps to its
		/// semicolon, then the [ is skipped before the I.
		/// </summary>
		static IntPtr FindMethod (IntPtr jclass, string name, string sig, BindingFlags flags)
		{
			var type = (Type) ValueOf (jclass);
			int count = ParameterCount (sig);
			MethodBase method = name == "<init>"
				? type.GetConstructors (Instance).FirstOrDefault (c => c.GetParameters ().Length == count)
				: type.GetMethods (flags).FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == count);
			if (method == null)
				throw new InvalidOperationException ("java.lang.NoSuchMethodError: " + type.Name + "." + name + sig);
			return Register (method);
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			return FindMethod (kls, name, signature, Instance);
		}

		public static IntPtr GetStaticMethodID (IntPtr jclass, string name, string sig)
		{
			return FindMethod (jclass, name, sig, Static);
		}

		static IntPtr FindField (IntPtr jclass, string name, BindingFlags flags)
		{
			var type = (Type) ValueOf (jclass);
			var field = type.GetField (name, flags);
			if (field == null)
				throw new InvalidOperationException ("java.lang.NoSuchFieldError: " + type.Name + "." + name);
			return Register (field);
		}

		/// <summary>
		/// The signature is ignored: the field is found by name alone, with no check of its type as
		/// JNI makes.
		/// </summary>
		public static IntPtr GetFieldID (IntPtr jclass, string name, string sig)
		{
			return FindField (jclass, name, Instance);
		}

		public static IntPtr GetStaticFieldID (IntPtr jclass, string name, string sig)
		{
			return FindField (jclass, name, Static);
		}

		// Creating instances

		static object [] Arguments (JValue [] parms)
		{
			return parms.Select (p => ValueOf (p.l)).ToArray ();
		}

		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters)
		{
			var ctor = (ConstructorInfo) ValueOf (constructorId);
			return Register (ctor.Invoke (BindingFlags.DoNotWrapExceptions, null, Arguments (constructorParameters), null));
		}

		// A managed subclass of a bound class: its Java object is one of the nearest bound Java class.
		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue [] constructorParameters)
		{
			for (var t = type; t != null; t = t.BaseType) {
				var name = t.GetCustomAttribute<RegisterAttribute> (false)?.Name;
				if (name != null && FindJavaClass (name) != null) {
					var jclass = FindClass (name);
					return StartCreateInstance (jclass, GetMethodID (jclass, "<init>", jniCtorSignature), constructorParameters);
				}
			}
			throw new InvalidOperationException ("No Java class for " + type.FullName);
		}

		/// <summary>
		/// Does nothing in this stub, since StartCreateInstance already ran the constructor; in
		/// Xamarin.Android this call can be where the Java constructor runs, after
		/// StartCreateInstance only allocated the object.
		/// </summary>
		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters)
		{
		}

		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue [] constructorParameters)
		{
		}

		// Fields

		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID)
		{
			return ToJni (((FieldInfo) ValueOf (jfieldID)).GetValue (ValueOf (jobject)));
		}

		public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val)
		{
			((FieldInfo) ValueOf (jfieldID)).SetValue (ValueOf (jobject), ValueOf (val));
		}

		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID)
		{
			return ToJni (((FieldInfo) ValueOf (jfieldID)).GetValue (null));
		}

		public static void SetStaticField (IntPtr jclass, IntPtr jfieldID, IntPtr val)
		{
			((FieldInfo) ValueOf (jfieldID)).SetValue (null, ValueOf (val));
		}

		// Methods (the Java side has no overriding managed subclasses, so virtual and non-virtual
		// calls run the same Java method)

		static object Call (IntPtr jobject, IntPtr jmethod, JValue [] parms)
		{
			var method = (MethodInfo) ValueOf (jmethod);
			var target = method.IsStatic ? null : ValueOf (jobject);
			return method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, Arguments (parms), null);
		}

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms)
		{
			return ToJni (Call (jobject, jmethod, parms));
		}

		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			return ToJni (Call (jobject, jmethod, parms));
		}

		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			return ToJni (Call (IntPtr.Zero, jmethod, parms));
		}

		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms)
		{
			return (int) Call (jobject, jmethod, parms);
		}

		public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			return (int) Call (jobject, jmethod, parms);
		}
	}
}
