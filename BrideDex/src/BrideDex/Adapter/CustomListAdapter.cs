using System.Collections.ObjectModel;

using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace BrideDex
{
	/// <summary>
	/// Base of the app's list adapters: one row per entry of ListData; subclasses build the row in GetView.
	/// </summary>
	public abstract class CustomListAdapter : BaseAdapter
	{
		protected Activity Activity;
		protected LayoutInflater Inflater;
		public ObservableCollection<JavaDictionary<string, string>> ListData;

		public CustomListAdapter (Activity activity, ObservableCollection<JavaDictionary<string, string>> data)
		{
			Activity = activity;
			ListData = data;
			Inflater = activity.LayoutInflater;
		}

		public override Java.Lang.Object GetItem (int position)
		{
			return ListData [position];
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override int Count {
			get { return ListData.Count; }
		}
	}
}
