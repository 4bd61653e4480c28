using System;
using Android.OS;

namespace BrideDex.Data
{
	/// <summary>
	/// The CREATOR of a parcelable class: rebuilds an instance from a parcel with the constructor it is given.
	/// </summary>
	public sealed class GenericParcelableCreator<T> : Java.Lang.Object, IParcelableCreator where T : Java.Lang.Object
	{
		private readonly Func<Parcel, T> _createFunc;

		public GenericParcelableCreator (Func<Parcel, T> createFromParcelFunc)
		{
			_createFunc = createFromParcelFunc;
		}

		public Java.Lang.Object CreateFromParcel (Parcel source)
		{
			return _createFunc (source);
		}

		public Java.Lang.Object[] NewArray (int size)
		{
			return new T[size];
		}
	}
}
