public enum GoogleGenger 
{//Gender of the person represented by the GoogleSocialPerson object
	/// <summary>
	/// Values run opposite to declaration order: Female is 0 and the default.
	/// </summary>
	Unknown = 2,//The Google SDK reported a new value
	Male = 1,//Google has represented this player as male
	Female = 0,
	
	/*Google has represented this player as female (note the lack of an "s") */
}
