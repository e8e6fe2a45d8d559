/*
 * Why a binding was rejected: none, or a duplicate on an action or set.
 */
namespace InControl
{
	public enum BindingSourceRejectionType
	{
		None = 0,
		DuplicateBindingOnAction,
		DuplicateBindingOnActionSet
	}
}
