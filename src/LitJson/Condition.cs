namespace LitJson
{
	// Internal use only
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
    
}
