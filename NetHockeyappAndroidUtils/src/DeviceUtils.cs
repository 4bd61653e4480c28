/*
 * Exposes a Java singleton class to managed code through JNI. Each member looks up a class, method
 * or field ID once, keeps it in a static IntPtr, then calls into Java and wraps the returned
 * reference as a managed object or string. Managed callers use GetAppName and
 * GetCurrentVersionCode. When a managed subclass overrides those methods, Java reaches the
 * override through the handler delegates and the n_ methods. The nested holder class reads and
 * writes the Java INSTANCE static field directly, while Instance on the outer class goes through
 * the Java getInstance method.
 */
using System;
using Android.Runtime;
using Android.Content;

namespace Net.Hockeyapp.Android.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='DeviceUtils']"
	[global::Android.Runtime.Register ("net/hockeyapp/android/utils/DeviceUtils", DoNotGenerateAcw=true)]
	public class DeviceUtils : global::Java.Lang.Object {

		/// <summary>
		/// Cached class reference. It is passed by ref to FindClass in class_ref, which stores the
		/// looked-up class there so later reads reuse it.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("net/hockeyapp/android/utils/DeviceUtils", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper
		/// binds. The methods compare GetType() with ThresholdType to choose between a virtual and
		/// a nonvirtual Java call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DeviceUtils); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over
		/// releasing the handle passed in.
		/// </summary>
		protected DeviceUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static method ID for getInstance, looked up on the first read of Instance and reused
		/// afterwards.
		/// </summary>
		static IntPtr id_getInstance;
		public static unsafe DeviceUtils Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='DeviceUtils']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lnet/hockeyapp/android/utils/DeviceUtils;", "GetGetInstanceHandler")]
			get {
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lnet/hockeyapp/android/utils/DeviceUtils;");
				// TransferLocalRef hands the local reference returned by getInstance to GetObject,
				// so no separate DeleteLocalRef follows.
				return global::Java.Lang.Object.GetObject<Net.Hockeyapp.Android.Utils.DeviceUtils> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate, so every lookup of the getAppName handler returns the same wrapper
		/// around n_GetAppName.
		/// </summary>
		static Delegate cb_getAppName_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on GetAppName. The runtime uses it to route Java calls
		/// of getAppName to a managed override.
		/// </summary>
		static Delegate GetGetAppName_Landroid_content_Context_Handler ()
		{
			if (cb_getAppName_Landroid_content_Context_ == null)
				cb_getAppName_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetAppName_Landroid_content_Context_);
			return cb_getAppName_Landroid_content_Context_;
		}

		/// <summary>
		/// Runs when Java invokes getAppName on an object whose managed type overrides GetAppName.
		/// It resolves both handles to managed objects, calls the managed method and returns the
		/// string as a new Java string reference.
		/// </summary>
		static IntPtr n_GetAppName_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer because the Java caller still owns these references, so the wrappers
			// must not release them.
			Net.Hockeyapp.Android.Utils.DeviceUtils __this = global::Java.Lang.Object.GetObject<Net.Hockeyapp.Android.Utils.DeviceUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetAppName (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_getAppName_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='DeviceUtils']/method[@name='getAppName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAppName", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetAppName_Landroid_content_Context_Handler")]
		public virtual unsafe string GetAppName (global::Android.Content.Context p0)
		{
			// The virtual branch below uses this cached ID; the nonvirtual branch looks up its own
			// ID from ThresholdClass on each call.
			if (id_getAppName_Landroid_content_Context_ == IntPtr.Zero)
				id_getAppName_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "getAppName", "(Landroid/content/Context;)Ljava/lang/String;");
			// An exact DeviceUtils instance gets a normal virtual call. A managed subclass instead
			// calls the Java implementation nonvirtually. A virtual call there would dispatch back
			// to the managed override, so an override that calls base.GetAppName would loop.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getAppName_Landroid_content_Context_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAppName", "(Landroid/content/Context;)Ljava/lang/String;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_getCurrentVersionCode_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetCurrentVersionCode_Landroid_content_Context_Handler ()
		{
			if (cb_getCurrentVersionCode_Landroid_content_Context_ == null)
				cb_getCurrentVersionCode_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_GetCurrentVersionCode_Landroid_content_Context_);
			return cb_getCurrentVersionCode_Landroid_content_Context_;
		}

		/// <summary>
		/// Same callback path as n_GetAppName, but the int result needs no JNI reference, so it
		/// passes back unchanged.
		/// </summary>
		static int n_GetCurrentVersionCode_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Net.Hockeyapp.Android.Utils.DeviceUtils __this = global::Java.Lang.Object.GetObject<Net.Hockeyapp.Android.Utils.DeviceUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetCurrentVersionCode (p0);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_getCurrentVersionCode_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='DeviceUtils']/method[@name='getCurrentVersionCode' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getCurrentVersionCode", "(Landroid/content/Context;)I", "GetGetCurrentVersionCode_Landroid_content_Context_Handler")]
		public virtual unsafe int GetCurrentVersionCode (global::Android.Content.Context p0)
		{
			if (id_getCurrentVersionCode_Landroid_content_Context_ == IntPtr.Zero)
				id_getCurrentVersionCode_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "getCurrentVersionCode", "(Landroid/content/Context;)I");
			// Same virtual or nonvirtual choice as GetAppName, so a subclass calling
			// base.GetCurrentVersionCode reaches the Java code and not itself.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_getCurrentVersionCode_Landroid_content_Context_, new JValue (p0));
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCurrentVersionCode", "(Landroid/content/Context;)I"), new JValue (p0));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='DeviceUtils.DeviceUtilsHolder']"
		[global::Android.Runtime.Register ("net/hockeyapp/android/utils/DeviceUtils$DeviceUtilsHolder", DoNotGenerateAcw=true)]
		public class DeviceUtilsHolder : global::Java.Lang.Object {

			/// <summary>
			/// Class reference for the nested Java class DeviceUtils$DeviceUtilsHolder. It is
			/// cached apart from the outer class handle because the nested class is a separate JNI
			/// class.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("net/hockeyapp/android/utils/DeviceUtils$DeviceUtilsHolder", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (DeviceUtils.DeviceUtilsHolder); }
			}

			protected DeviceUtilsHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Field ID for INSTANCE, shared by the getter and setter and looked up by whichever
			/// runs first.
			/// </summary>
			static IntPtr INSTANCE_jfieldId;
			// Metadata.xml XPath field reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='DeviceUtils.DeviceUtilsHolder']/field[@name='INSTANCE']"
			[Register ("INSTANCE")]
			public static unsafe global::Net.Hockeyapp.Android.Utils.DeviceUtils Instance {
				get {
					if (INSTANCE_jfieldId == IntPtr.Zero)
						INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lnet/hockeyapp/android/utils/DeviceUtils;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INSTANCE_jfieldId);
					// The local reference from GetStaticObjectField goes to GetObject with
					// TransferLocalRef, which takes over its release.
					return global::Java.Lang.Object.GetObject<Net.Hockeyapp.Android.Utils.DeviceUtils> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (INSTANCE_jfieldId == IntPtr.Zero)
						INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lnet/hockeyapp/android/utils/DeviceUtils;");
					// A temporary local reference is made for value, stored in the static field,
					// then deleted. The Java field holds its own reference to the object, so
					// deleting the local one does not clear the field.
					IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, INSTANCE_jfieldId, __ref);
					JNIEnv.DeleteLocalRef (__ref);
				}
			}
		}
	}
}
