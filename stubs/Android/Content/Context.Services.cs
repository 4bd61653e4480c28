// The stand-in's part of android.content.Context: resources, assets, system services and starting
// activities (handed to the stand-in device).
using System;
using Android.Content.Res;

namespace Android.Content
{
	public partial class Context
	{
		public const string InputMethodService = "input_method";

		public virtual Resources Resources => Resources.App;
		public virtual AssetManager Assets => AssetManager.App;
		public virtual Context ApplicationContext => Android.App.Application.Context;

		public string GetString (int resId) => Resources.GetString (resId);

		public virtual void StartActivity (Intent intent) => Android.Device.Device.StartActivity (this, intent, -1);

		public void StartActivity (Type type) => StartActivity (new Intent (this, type));

		public virtual Java.Lang.Object GetSystemService (string name)
		{
			// Only input_method gives a service here; Android also returns others, such as the
			// clipboard.
			return name == InputMethodService ? new Android.Views.InputMethods.InputMethodManager () : null;
		}
	}
}
