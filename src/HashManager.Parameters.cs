/*
 * Precomputes Animator parameter IDs with Animator.StringToHash in static field initializers and
 * exposes each one through a static read-only property. Callers can then pass an int to Animator
 * setters and getters instead of hashing a string on every call. The fields are static, so reading
 * them needs no HashManager instance and no particular call order; they are filled before any of
 * them is read.
 */
using UnityEngine;

public partial class HashManager : UnitySingleton<HashManager> {

	/// <summary>
	/// Each ID comes from the exact, case-sensitive parameter name string. The text here must match
	/// the parameter's name in the Animator controller for the ID to address it.
	/// </summary>
	private static readonly int mEnergyNumval = Animator.StringToHash("EnergyNum");

	public static int EnergyNumval
	{
		get{
			return mEnergyNumval;
		}
	}

	private static readonly int mInflateTypeval = Animator.StringToHash("InflateType");

	public static int InflateTypeval
	{
		get{
			return mInflateTypeval;
		}
	}

	private static readonly int mAttIndexval = Animator.StringToHash("AttIndex");

	public static int AttIndexval
	{
		get{
			return mAttIndexval;
		}
	}
	private static readonly int mAttrTypeval = Animator.StringToHash("AttrType");

	public static int AttrTypeval
	{
		get{
			return mAttrTypeval;
		}
	}
	private static readonly int mColorval = Animator.StringToHash("Color");

	public static int Colorval
	{
		get{
			return mColorval;
		}
	}
	private static readonly int mColorSStraightval = Animator.StringToHash("ColorSStraight");

	public static int ColorSStraightval
	{
		get{
			return mColorSStraightval;
		}
	}
	private static readonly int mColorFade1val = Animator.StringToHash("ColorFade1");

	public static int ColorFade1val
	{
		get{
			return mColorFade1val;
		}
	}
	private static readonly int mColorFade2val = Animator.StringToHash("ColorFade2");

	public static int ColorFade2val
	{
		get{
			return mColorFade2val;
		}
	}
	private static readonly int mColorNumval = Animator.StringToHash("ColorNum");

	public static int ColorNumval
	{
		get{
			return mColorNumval;
		}
	}
	/// <summary>
	/// Properties from here on end in Val rather than val; the casing differs only in the C#
	/// identifier, and callers must spell it as written.
	/// </summary>
	private static readonly int mColor9NumVal = Animator.StringToHash("Color9Num");

	public static int Color9NumVal
	{
		get{
			return mColor9NumVal;
		}
	}
	private static readonly int mColor5NumVal = Animator.StringToHash("Color5Num");

	public static int Color5NumVal
	{
		get{
			return mColor5NumVal;
		}
	}
	/// <summary>
	/// The hashed name keeps its lowercase b prefix, so this ID matches only a parameter named
	/// exactly bFreeNum.
	/// </summary>
	private static readonly int mbFreeNumVal = Animator.StringToHash("bFreeNum");

	public static int bFreeNumVal
	{
		get{
			return mbFreeNumVal;
		}
	}
	private static readonly int mFreeColorNumVal = Animator.StringToHash("FreeColorNum");

	public static int FreeColorNumVal
	{
		get{
			return mFreeColorNumVal;
		}
	}
	private static readonly int mMaxTargetNumVal = Animator.StringToHash("MaxTargetNum");

	public static int MaxTargetNumVal
	{
		get{
			return mMaxTargetNumVal;
		}
	}
	private static readonly int mStraightDirectionVal = Animator.StringToHash("StraightDirection");

	public static int StraightDirectionVal
	{
		get{
			return mStraightDirectionVal;
		}
	}
	private static readonly int mStraightIDVal = Animator.StringToHash("StraightID");

	public static int StraightIDVal
	{
		get{
			return mStraightIDVal;
		}
	}
	private static readonly int mSizeXVal = Animator.StringToHash("SizeX");

	public static int SizeXVal
	{
		get{
			return mSizeXVal;
		}
	}
	private static readonly int mSizeYVal = Animator.StringToHash("SizeY");

	public static int SizeYVal
	{
		get{
			return mSizeYVal;
		}
	}
	/// <summary>
	/// The property name drops the Inflate prefix of the hashed string, so PlayerAttVal resolves to
	/// the InflatePlayerAtt parameter.
	/// </summary>
	private static readonly int mPlayerAttVal = Animator.StringToHash("InflatePlayerAtt");

	public static int PlayerAttVal
	{
		get{
			return mPlayerAttVal;
		}
	}
	private static readonly int mInsertNumVal = Animator.StringToHash("InsertNum");

	public static int InsertNumVal
	{
		get{
			return mInsertNumVal;
		}
	}
	private static readonly int mAttPlusVal = Animator.StringToHash("AttPlus");
	public static int AttPlusVal
	{
		get{
			return mAttPlusVal;
		}
	}
	/// <summary>
	/// AttNum and AttPlus are different names and so yield different IDs; each ID stays fixed
	/// because the fields are readonly.
	/// </summary>
	private static readonly int mAttNumVal = Animator.StringToHash("AttNum");

	public static int AttNumVal
	{
		get{
			return mAttNumVal;
		}
	}
}
