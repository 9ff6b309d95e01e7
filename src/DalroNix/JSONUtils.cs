/*
 * Names integer widths, signed and unsigned, and float precisions, widest first.
 */
using UnityEngine;

namespace DalroNix
{
	public enum IntegerSize
	{
		UInt64,
		Int64,
		UInt32,
		Int32,
		UInt16,
		Int16,
		UInt8,
		Int8,
	}

	public enum FloatSize
	{
		Double,
		Single,
	}
}
