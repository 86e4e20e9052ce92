using System;
/// <summary>
/// This class is used to annotate static methods to be called from unmanaged code.  Used by a build tool generate
/// AOT code for iOS.
/// </summary>
public class MonoPInvokeCallbackAttribute : Attribute
{
	/// <summary>
	/// Only the attribute's presence and the type argument matter; this field is never read here.
	/// </summary>
	private Type type;

	/// <summary>
	/// Constructore
	/// </summary>
	/// <param name="t">C# type the delegate maps to. </param>
	public MonoPInvokeCallbackAttribute( Type t )
	{
		type = t;
	}
}
