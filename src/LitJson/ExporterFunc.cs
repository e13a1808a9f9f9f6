using System;

namespace LitJson
{
	/// <summary>
	/// Generic and object forms share one name, told apart by type parameter count.
	/// </summary>
	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
	internal delegate void ExporterFunc(object obj, JsonWriter writer);

	internal enum Condition {
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}

	/// <summary>
	/// Value type: edits to a copy do not reach the stored entry.
	/// </summary>
	internal struct PropertyMetadata
	{
		public System.Reflection.MemberInfo Info;
		public bool                         IsField;
		public Type                         Type;
	}

	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
	internal delegate object ImporterFunc(object input);
}
