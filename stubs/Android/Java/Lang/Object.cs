// Stand-in for Xamarin.Android's Java.Lang.Object: the managed peer of a Java object. Here the
// "Java side" lives in this process: a handle is a key into JNIEnv's object table. A bound class
// (one whose ThresholdClass names a Java class) has a separate Java object; any other object
// (the stand-in's Android classes, the app's subclasses) is its own Java object and takes a handle
// the first time Handle is read.
using System;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public partial class Object : IDisposable
	{
		IntPtr handle;

		public Object ()
		{
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle {
			get {
				if (handle == IntPtr.Zero && ThresholdClass == IntPtr.Zero)
					SetHandle (JNIEnv.Register (this), JniHandleOwnership.DoNotTransfer);
				return handle;
			}
		}

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			JNIEnv.SetPeer (value, this);
		}

		protected virtual IntPtr ThresholdClass {
			get { return IntPtr.Zero; }
		}

		protected virtual Type ThresholdType {
			get { return GetType (); }
		}

		public static implicit operator Object (string value)
		{
			return value == null ? null : new Object (JNIEnv.NewString (value), JniHandleOwnership.TransferLocalRef);
		}

		// The managed peer of a Java object: the one it already has, else a new one made through the
		// (IntPtr, JniHandleOwnership) constructor of the type registered for its Java class, or T.
		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class
		{
			if (handle == IntPtr.Zero)
				return null;
			if (JNIEnv.PeerOf (handle, typeof (T)) is T peer) {
				if (transfer == JniHandleOwnership.TransferLocalRef)
					JNIEnv.DeleteLocalRef (handle);
				return peer;
			}
			var type = TypeManager.FindManagedType (JNIEnv.ClassNameOf (handle));
			if (type == null || !typeof (T).IsAssignableFrom (type))
				type = typeof (T);
			return (T) Activator.CreateInstance (type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object [] { handle, transfer }, null);
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
		{
			return GetObject<T> (handle, transfer);
		}

		public override string ToString ()
		{
			return handle == IntPtr.Zero || JNIEnv.ValueOf (handle) == this ? base.ToString () : JNIEnv.ToJavaString (handle);
		}

		public void Dispose ()
		{
			Dispose (true);
			JNIEnv.Release (handle);
			handle = IntPtr.Zero;
		}

		protected virtual void Dispose (bool disposing)
		{
		}
	}
}
