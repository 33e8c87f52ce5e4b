// Stand-in for Easy Save 2's ES2Type (global namespace): the base of the user types that write and read one class's fields.
using System;

public abstract class ES2Type
{
	/// <summary>The type that this ES2Type writes and reads.</summary>
	public Type type;

	public ES2Type(Type type) { this.type = type; }

	public abstract void Write(object data, ES2Writer writer);
	public abstract object Read(ES2Reader reader);
	public abstract void Read(ES2Reader reader, object c);
}
