// Stand-in for the Java class com.bravobex.android.tracking.MediaCategories of the Bravobex
// tracking SDK (the Java side that Com's binding calls through JNIEnv): ten category strings.
using Android.Runtime;

namespace Android.JavaSide
{
	[Register ("com/bravobex/android/tracking/MediaCategories")]
	class MediaCategories
	{
		public string category1, category2, category3, category4, category5,
			category6, category7, category8, category9, category10;
	}
}
