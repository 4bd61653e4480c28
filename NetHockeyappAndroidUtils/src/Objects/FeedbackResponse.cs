/*
 * Binds the Java class named in Register above to .NET. class_ref looks up the JNI class handle
 * through JNIEnv.FindClass and keeps it in java_class_handle. ThresholdClass and ThresholdType
 * tell the binding runtime that this type's members belong to that class.
 */
using System;
using Android.Runtime;

namespace Net.Hockeyapp.Android.Objects {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.hockeyapp.android.objects']/class[@name='FeedbackResponse']"
	[global::Android.Runtime.Register ("net/hockeyapp/android/objects/FeedbackResponse", DoNotGenerateAcw=true)]
	public class FeedbackResponse : global::Java.Lang.Object {

		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("net/hockeyapp/android/objects/FeedbackResponse", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FeedbackResponse); }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java instance. transfer states who
		/// owns the JNI reference.
		/// </summary>
		protected FeedbackResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
