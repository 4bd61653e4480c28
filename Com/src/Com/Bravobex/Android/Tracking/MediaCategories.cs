/*
 * Exposes a Java object's ten public string fields, category1 through category10, as read-write
 * .NET properties that go through JNI on each access. Each property caches its JNI field ID in its
 * own static slot on first use, and all of them find the Java class through the shared class_ref,
 * whose handle is cached in java_class_handle. No field values are kept on the managed side: every
 * get reads the current Java field and every set writes it at once. Instances are either created
 * new by the public constructor or wrap an existing Java reference through the protected one.
 */
using System;
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;

using Android.Runtime;

namespace Com.Bravobex.Android.Tracking {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']"
	[global::Android.Runtime.Register ("com/bravobex/android/tracking/MediaCategories", DoNotGenerateAcw=true)]
	public class MediaCategories : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category1']"
		[Register ("category1")]
		public string Category1 {
			// Reads the Java field and converts it to a managed string; for example, after
			// Category1 = "news" on the same instance this returns "news", because both accessors
			// use the same Java field.
			get {
				// The field ID is looked up once per type, not per instance, using the JNI
				// descriptor for java.lang.String; later calls on any instance reuse the stored
				// ID.
				if (id_category1 == IntPtr.Zero)
					id_category1 = JNIEnv.GetFieldID (class_ref, "category1", "Ljava/lang/String;");
				// TransferLocalRef lets GetString release the local reference returned by
				// GetObjectField once the string is copied, so repeated reads do not pile up local
				// references.
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category1), JniHandleOwnership.TransferLocalRef);
			}
			// Writes by building a new Java string, storing it in the field, and then dropping the
			// temporary reference.
			set {
				if (id_category1 == IntPtr.Zero)
					id_category1 = JNIEnv.GetFieldID (class_ref, "category1", "Ljava/lang/String;");
				// The Java string is created before the field is set; the field then holds its own
				// reference to it, so the local one can be released.
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category1, jnew_value);
				} finally {
					// Runs even if SetField throws, so the local reference from NewString is
					// released on every path.
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category10']"
		[Register ("category10")]
		public string Category10 {
			// Same pattern as Category1, with its own cached ID; the properties follow the string
			// order of the Java field names, which is why category10 comes before category2.
			get {
				if (id_category10 == IntPtr.Zero)
					id_category10 = JNIEnv.GetFieldID (class_ref, "category10", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category10), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_category10 == IntPtr.Zero)
					id_category10 = JNIEnv.GetFieldID (class_ref, "category10", "Ljava/lang/String;");
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category10, jnew_value);
				} finally {
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category10;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category2']"
		[Register ("category2")]
		public string Category2 {
			get {
				if (id_category2 == IntPtr.Zero)
					id_category2 = JNIEnv.GetFieldID (class_ref, "category2", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category2), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_category2 == IntPtr.Zero)
					id_category2 = JNIEnv.GetFieldID (class_ref, "category2", "Ljava/lang/String;");
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category2, jnew_value);
				} finally {
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category3']"
		[Register ("category3")]
		public string Category3 {
			get {
				if (id_category3 == IntPtr.Zero)
					id_category3 = JNIEnv.GetFieldID (class_ref, "category3", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category3), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_category3 == IntPtr.Zero)
					id_category3 = JNIEnv.GetFieldID (class_ref, "category3", "Ljava/lang/String;");
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category3, jnew_value);
				} finally {
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category4']"
		[Register ("category4")]
		public string Category4 {
			get {
				if (id_category4 == IntPtr.Zero)
					id_category4 = JNIEnv.GetFieldID (class_ref, "category4", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category4), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_category4 == IntPtr.Zero)
					id_category4 = JNIEnv.GetFieldID (class_ref, "category4", "Ljava/lang/String;");
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category4, jnew_value);
				} finally {
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category5']"
		[Register ("category5")]
		public string Category5 {
			get {
				if (id_category5 == IntPtr.Zero)
					id_category5 = JNIEnv.GetFieldID (class_ref, "category5", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category5), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_category5 == IntPtr.Zero)
					id_category5 = JNIEnv.GetFieldID (class_ref, "category5", "Ljava/lang/String;");
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category5, jnew_value);
				} finally {
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category6']"
		[Register ("category6")]
		public string Category6 {
			get {
				if (id_category6 == IntPtr.Zero)
					id_category6 = JNIEnv.GetFieldID (class_ref, "category6", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category6), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_category6 == IntPtr.Zero)
					id_category6 = JNIEnv.GetFieldID (class_ref, "category6", "Ljava/lang/String;");
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category6, jnew_value);
				} finally {
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category6;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category7']"
		[Register ("category7")]
		public string Category7 {
			get {
				if (id_category7 == IntPtr.Zero)
					id_category7 = JNIEnv.GetFieldID (class_ref, "category7", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category7), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_category7 == IntPtr.Zero)
					id_category7 = JNIEnv.GetFieldID (class_ref, "category7", "Ljava/lang/String;");
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category7, jnew_value);
				} finally {
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category7;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category8']"
		[Register ("category8")]
		public string Category8 {
			get {
				if (id_category8 == IntPtr.Zero)
					id_category8 = JNIEnv.GetFieldID (class_ref, "category8", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category8), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_category8 == IntPtr.Zero)
					id_category8 = JNIEnv.GetFieldID (class_ref, "category8", "Ljava/lang/String;");
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category8, jnew_value);
				} finally {
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category8;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/field[@name='category9']"
		[Register ("category9")]
		public string Category9 {
			get {
				if (id_category9 == IntPtr.Zero)
					id_category9 = JNIEnv.GetFieldID (class_ref, "category9", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_category9), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_category9 == IntPtr.Zero)
					id_category9 = JNIEnv.GetFieldID (class_ref, "category9", "Ljava/lang/String;");
				IntPtr jnew_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_category9, jnew_value);
				} finally {
					JNIEnv.DeleteLocalRef (jnew_value);
				}
			}
		}		static IntPtr id_category9;


		/// <summary>
		/// Holds the class handle once FindClass has looked it up; new hides the base class member
		/// of the same name, so this type keeps its own class handle.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// Passing the cache by ref lets FindClass store the class it finds in
				// java_class_handle and return it from there on later calls.
				return JNIEnv.FindClass ("com/bravobex/android/tracking/MediaCategories", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the base class the Java class this binding stands for; ThresholdType below gives
		/// the matching managed type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MediaCategories); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer tells the base class whether to take
		/// over the passed local or global reference or leave it alone.
		/// </summary>
		protected MediaCategories (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.bravobex.android.tracking']/class[@name='MediaCategories']/constructor[@name='MediaCategories' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public MediaCategories () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call runs with IntPtr.Zero, so a non-zero handle here means a Java peer was
			// attached before this body ran, and creating another would produce a second Java
			// object.
			if (Handle != IntPtr.Zero)
				return;

			// JNI signature of a constructor taking no arguments.
			const string __id = "()V";

			// For a managed subclass, the object is created from the runtime type and the
			// signature, so the Java instance matches the subclass rather than MediaCategories
			// itself.
			if (GetType () != typeof (MediaCategories)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id),
						JniHandleOwnership.TransferLocalRef);
				// SetHandle comes first so the managed peer is bound before FinishCreateInstance
				// runs the Java constructor.
				JNIEnv.FinishCreateInstance (Handle, __id);
				return;
			}

			// The constructor ID for <init>()V is cached in id_ctor the first time a plain
			// MediaCategories is built.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			// Same order as the subclass path: allocate, bind the handle, then run the Java
			// constructor.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}
		/// <summary>
		/// Shared by all instances; zero until the first direct construction.
		/// </summary>
		static IntPtr id_ctor;

	}
}
