using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
	/// <summary>
	/// Wraps a typed pair enumerator as a non-generic IDictionaryEnumerator, yielding entries in
	/// the wrapped sequence's order.
	/// </summary>
	internal class OrderedDictionaryEnumerator : IDictionaryEnumerator, IEnumerator
	{
		private IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

		public object Current
		{
			get
			{
				// Returns a new DictionaryEntry on each read, as non-generic dictionary
				// enumeration expects.
				return Entry;
			}
		}

		public DictionaryEntry Entry
		{
			get
			{
				KeyValuePair<string, JsonData> current = list_enumerator.Current;
				return new DictionaryEntry(current.Key, current.Value);
			}
		}

		public object Key
		{
			get
			{
				return list_enumerator.Current.Key;
			}
		}

		public object Value
		{
			get
			{
				return list_enumerator.Current.Value;
			}
		}

		public OrderedDictionaryEnumerator(IEnumerator<KeyValuePair<string, JsonData>> enumerator)
		{
			list_enumerator = enumerator;
		}

		public bool MoveNext()
		{
			return list_enumerator.MoveNext();
		}

		public void Reset()
		{
			list_enumerator.Reset();
		}
	}
}
