using System;
using System.Runtime.CompilerServices;
using Il2CppDummyDll;

namespace DalroNix
{
	/// <summary>
	/// Values are implicit from declaration order (Object is 0, Null is 5); reordering changes
	/// them.
	/// </summary>
	[Token(Token = "0x200013D")]
	public enum JObjectKind
	{
		[Token(Token = "0x400056D")]
		Object,
		[Token(Token = "0x400056E")]
		Array,
		[Token(Token = "0x400056F")]
		String,
		[Token(Token = "0x4000570")]
		Number,
		[Token(Token = "0x4000571")]
		Boolean,
		[Token(Token = "0x4000572")]
		Null
	}
}
