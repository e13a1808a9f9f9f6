/// <summary>
/// This interface mainly used for checking whether derived class ofSingletonBase<T> is singletonClass
/// </summary>
internal interface ISingletonMonoBehaviour
{
	/// <summary>
	/// The interface is internal, so only this assembly can implement or check it.
	/// </summary>
	bool isSingletonObject{get;}
}
