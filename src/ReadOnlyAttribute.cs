/*
 * An attribute with no members that is used to mark serialized fields, such as ClickablePageArea's
 * metadata field.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
	
}
