/*
 * Binds a Java parser singleton for managed code through JNI, with the same shape as DeviceUtils:
 * cached class, method and field IDs, a handler delegate and n_ callback for managed overrides,
 * and a nested holder exposing the Java INSTANCE static field. ParseFeedbackResponse turns a
 * managed string into a Java string, calls parseFeedbackResponse on the Java object and wraps the
 * returned FeedbackResponse as a managed object.
 */
using System;
using Android.Runtime;

namespace Net.Hockeyapp.Android.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='FeedbackParser']"
	[global::Android.Runtime.Register ("net/hockeyapp/android/utils/FeedbackParser", DoNotGenerateAcw=true)]
	public class FeedbackParser : global::Java.Lang.Object {

		/// <summary>
		/// Cached class reference, filled by FindClass through the ref parameter the first time
		/// class_ref is read.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("net/hockeyapp/android/utils/FeedbackParser", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FeedbackParser); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this wrapper releases the
		/// handle.
		/// </summary>
		protected FeedbackParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID for the static getInstance, looked up once and reused on every later read of
		/// Instance.
		/// </summary>
		static IntPtr id_getInstance;
		public static unsafe FeedbackParser Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='FeedbackParser']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lnet/hockeyapp/android/utils/FeedbackParser;", "GetGetInstanceHandler")]
			get {
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lnet/hockeyapp/android/utils/FeedbackParser;");
				// TransferLocalRef makes GetObject responsible for the local reference returned by
				// getInstance.
				return global::Java.Lang.Object.GetObject<Net.Hockeyapp.Android.Utils.FeedbackParser> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached so the handler method returns one delegate around n_ParseFeedbackResponse no
		/// matter how often it is asked.
		/// </summary>
		static Delegate cb_parseFeedbackResponse_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetParseFeedbackResponse_Ljava_lang_String_Handler ()
		{
			if (cb_parseFeedbackResponse_Ljava_lang_String_ == null)
				cb_parseFeedbackResponse_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ParseFeedbackResponse_Ljava_lang_String_);
			return cb_parseFeedbackResponse_Ljava_lang_String_;
		}

		/// <summary>
		/// Runs when Java calls parseFeedbackResponse on an object whose managed type overrides
		/// ParseFeedbackResponse. The Java string is copied into a managed string without taking
		/// the caller's reference. The managed result then goes back to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_ParseFeedbackResponse_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Net.Hockeyapp.Android.Utils.FeedbackParser __this = global::Java.Lang.Object.GetObject<Net.Hockeyapp.Android.Utils.FeedbackParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ParseFeedbackResponse (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_parseFeedbackResponse_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='FeedbackParser']/method[@name='parseFeedbackResponse' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("parseFeedbackResponse", "(Ljava/lang/String;)Lnet/hockeyapp/android/objects/FeedbackResponse;", "GetParseFeedbackResponse_Ljava_lang_String_Handler")]
		public virtual unsafe global::Net.Hockeyapp.Android.Objects.FeedbackResponse ParseFeedbackResponse (string p0)
		{
			// Cached for the virtual branch only; the nonvirtual branch resolves its ID from
			// ThresholdClass on each call.
			if (id_parseFeedbackResponse_Ljava_lang_String_ == IntPtr.Zero)
				id_parseFeedbackResponse_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "parseFeedbackResponse", "(Ljava/lang/String;)Lnet/hockeyapp/android/objects/FeedbackResponse;");
			// The Java method needs a Java string, so a local reference is created here and
			// released after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Net.Hockeyapp.Android.Objects.FeedbackResponse __ret;
			// Exact FeedbackParser instances dispatch virtually. Subclasses call the Java
			// implementation nonvirtually so that a managed override calling the base method does
			// not dispatch back into itself.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<Net.Hockeyapp.Android.Objects.FeedbackResponse> (JNIEnv.CallObjectMethod  (Handle, id_parseFeedbackResponse_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<Net.Hockeyapp.Android.Objects.FeedbackResponse> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "parseFeedbackResponse", "(Ljava/lang/String;)Lnet/hockeyapp/android/objects/FeedbackResponse;"), new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Released after either branch, since both pass native_p0 to Java.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='FeedbackParser.FeedbackParserHolder']"
		[global::Android.Runtime.Register ("net/hockeyapp/android/utils/FeedbackParser$FeedbackParserHolder", DoNotGenerateAcw=true)]
		public class FeedbackParserHolder : global::Java.Lang.Object {

			/// <summary>
			/// Separate cached class reference for the nested class
			/// FeedbackParser$FeedbackParserHolder.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("net/hockeyapp/android/utils/FeedbackParser$FeedbackParserHolder", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (FeedbackParser.FeedbackParserHolder); }
			}

			protected FeedbackParserHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Field ID shared by both accessors of Instance and looked up by whichever runs first.
			/// </summary>
			static IntPtr INSTANCE_jfieldId;
			// Metadata.xml XPath field reference: path="/api/package[@name='net.hockeyapp.android.utils']/class[@name='FeedbackParser.FeedbackParserHolder']/field[@name='INSTANCE']"
			[Register ("INSTANCE")]
			public static unsafe global::Net.Hockeyapp.Android.Utils.FeedbackParser Instance {
				get {
					if (INSTANCE_jfieldId == IntPtr.Zero)
						INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lnet/hockeyapp/android/utils/FeedbackParser;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INSTANCE_jfieldId);
					// TransferLocalRef lets GetObject release the local reference read from the
					// static field.
					return global::Java.Lang.Object.GetObject<Net.Hockeyapp.Android.Utils.FeedbackParser> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (INSTANCE_jfieldId == IntPtr.Zero)
						INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lnet/hockeyapp/android/utils/FeedbackParser;");
					// A temporary local reference for value is stored into the field, then
					// deleted. The Java field keeps its own reference, so the stored parser stays
					// reachable.
					IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, INSTANCE_jfieldId, __ref);
					JNIEnv.DeleteLocalRef (__ref);
				}
			}
		}
	}
}
