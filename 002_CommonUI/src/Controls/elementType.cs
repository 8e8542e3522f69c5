/*
 * Declares seven kinds of element, numbered from zero in the order listed.
 */
namespace CommonUI.Controls
{
	public enum elementType
	{
		eSpace,
		eText,
		eSymbol,
		eId,
		eClass,
		eStyle,
		eDash
	}
}
