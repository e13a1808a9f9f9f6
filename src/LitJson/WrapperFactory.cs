namespace LitJson
{
	/// <summary>
	/// No arguments, so each produced wrapper depends only on the factory instance chosen.
	/// </summary>
	public delegate IJsonWrapper WrapperFactory();
}
