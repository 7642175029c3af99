/*
 * Serializable table that holds one DamageProperties entry for each damage tier from Light up to
 * Max, plus a None entry.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class DamageSettings
{
	public DamageProperties Light;
	public DamageProperties Medium;
	public DamageProperties Big;
	public DamageProperties XBig;
	public DamageProperties X2Big;
	public DamageProperties X3Big;
	public DamageProperties X4Big;
	public DamageProperties Max;
	public DamageProperties None;
}
