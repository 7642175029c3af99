/*
 * Property attribute that stores a type and a flag-enum switch, both set only through its
 * constructor.
 */
using UnityEngine;

public class BitMaskAttribute : PropertyAttribute
{
	public System.Type propType;
	public bool _isFlagEnum;
	public BitMaskAttribute(System.Type aType, bool isFlagEnum = true)
	{
		propType = aType;
		_isFlagEnum = isFlagEnum;
	}
}
