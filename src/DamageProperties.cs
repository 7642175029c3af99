/*
 * Plain serializable container for damage values, one per difficulty or tutorial variant.
 */
using System;
using UnityEngine;
[Serializable]
public class DamageProperties
{
	public float damage;

	public float easyModeDamage;

	public float hardModeDamage;

	public float easyTutoDamage;
}
