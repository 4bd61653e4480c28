// Stand-in for Xamarin.Android's Android.Runtime.JavaDictionary<K,V>: a java.util.HashMap seen as
// an IDictionary<K,V>; here the map is kept in managed code.
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
	public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
	{
		/// <summary>
		/// Entries live only in this managed map, and no java.util.HashMap is made, unlike
		/// Xamarin.Android; reading Handle registers this object itself as its Java object.
		/// </summary>
		readonly Dictionary<K, V> map = new Dictionary<K, V> ();

		public V this [K key] {
			get { return map [key]; }
			set { map [key] = value; }
		}

		public ICollection<K> Keys => map.Keys;
		public ICollection<V> Values => map.Values;
		public int Count => map.Count;
		public bool IsReadOnly => false;

		public void Add (K key, V value) => map.Add (key, value);
		public bool ContainsKey (K key) => map.ContainsKey (key);
		public bool Remove (K key) => map.Remove (key);
		public bool TryGetValue (K key, out V value) => map.TryGetValue (key, out value);
		public void Clear () => map.Clear ();

		void ICollection<KeyValuePair<K, V>>.Add (KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>) map).Add (item);
		bool ICollection<KeyValuePair<K, V>>.Contains (KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>) map).Contains (item);
		void ICollection<KeyValuePair<K, V>>.CopyTo (KeyValuePair<K, V> [] array, int arrayIndex) => ((ICollection<KeyValuePair<K, V>>) map).CopyTo (array, arrayIndex);
		bool ICollection<KeyValuePair<K, V>>.Remove (KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>) map).Remove (item);

		public IEnumerator<KeyValuePair<K, V>> GetEnumerator () => map.GetEnumerator ();
		IEnumerator IEnumerable.GetEnumerator () => map.GetEnumerator ();
	}
}
