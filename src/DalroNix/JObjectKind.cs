/*
 * Names six value kinds, matching JSON's types; default(JObjectKind) is Object.
 */
namespace DalroNix
{
	public enum JObjectKind
	{
		Object,
		Array,
		String,
		Number,
		Boolean,
		Null
	}
}
