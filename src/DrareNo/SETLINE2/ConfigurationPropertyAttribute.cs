using System;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// Marks a property as a setting of a connection, one the user may change.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ConfigurationPropertyAttribute : Attribute
	{
	}
}
