/*
 * Describes one hit: its kind, damage and impulse levels, knockdown, charge, parry regeneration,
 * special flags and grab sequence. Instances come from the default, copy or field-by-field
 * constructors, or from a JSON string read with MiniJSON. Serialize writes the short-keyed JSON
 * that the string constructor reads back. The true and false operators let a reference be tested
 * directly as a condition.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class HitProperties
{
    public enum EHitType
    {
        Sword,
        Bullet,
    	Any,
    	Laser,
    	Wave,
        AoE,
    };

    public enum EKnockdownType
    {
    	None,
    	Small,
    	Big
    }

    /// <summary>
    /// Flag values combine with |; for example, Toxic | BoostAttack is 64 + 16 = 80, the integer
    /// stored under the sp key.
    /// </summary>
    [System.Flags]
	public enum ESpecialProperty
	{
		None					= 0x00,
		GrillingLaser			= 1 << 0,
		AutoDestroyWall			= 1 << 1,
		SpecialHitToParry		= 1 << 2,

   		NoGuardImpact			= 1 << 3,
   		BoostAttack				= 1 << 4,
   		CloseWall				= 1 << 5,
   		Toxic					= 1 << 6,
		AutoGuardImpact			= 1 << 7,
		MeleeOnParry			= 1 << 8,
		MortarBullet			= 1 << 9,
	}

	public HitProperties.EHitType type;

    /// <summary>
    /// The initializers 10 and 200 survive only through the enum-taking constructor, which never
    /// assigns damage or hitImpulse; the other constructors overwrite or copy them.
    /// </summary>
    [HideInInspector]
    public int damage = 10;
    [HideInInspector]
    public int hitImpulse = 200;

    public EDamage hitDamage = EDamage.Light;
    public EImpulse hitImpulseForce = EImpulse.Light;
    
    [HideInInspector]
    public EKnockdownType knockdownType;
    public bool isKnockdown;
	public bool charged;
	public bool regenOnParry = true;

    [BitMaskAttribute(typeof(ESpecialProperty))]
    public ESpecialProperty specialProperty;

    public GrabSequenceId grabSequenceId; 
    
    /// <summary>
    /// These keys are the stored format. Renaming one stops strings written with the old key from
    /// being read, and that field then falls back to its missing-key default.
    /// </summary>
    private static string TYPE_KEY = "ty";
    private static string DAMAGES_KEY = "da";
    private static string HIT_IMPULSE_KEY = "hi";
    private static string DAMAGES_ENUM_KEY = "dmg";
    private static string HIT_IMPULSE_ENUM_KEY = "imp";
    private static string KNOCKDOWN_KEY = "kd";
    private static string CHARGE_KEY = "ch";
    private static string REGEN_ON_PARRY_KEY = "rp";
    private static string SPECIAL_PROPERTY = "sp";
    private static string GRAB_SEQUENCE_ID_KEY = "gsid";

    /// <summary>
    /// Maps an integer impulse to a Sword hit of Medium damage that is not knockdown, not charged
    /// and regenerates on parry.
    /// </summary>
    public static HitProperties HitPropertyFromFormerSlashEvent(int _hitImpulse)
    {
        HitProperties hitProperty = new HitProperties(HitProperties.EHitType.Sword, EDamage.Medium, Helper.GetImpulseFromFloat(_hitImpulse),
			false, false, true);

        return hitProperty;
    }
  
    /// <summary>
    /// Sets type to Any rather than the enum's first member Sword, and sets damage and hitImpulse
    /// to 0 instead of their initializers.
    /// </summary>
    public HitProperties()
    {
        type = EHitType.Any;
		hitImpulse = 0;
		damage = 0;
		hitImpulseForce = EImpulse.Light;
		hitDamage = EDamage.Light;
		isKnockdown = false;
		charged = false;
		regenOnParry = true;
		specialProperty = ESpecialProperty.None;
		grabSequenceId = GrabSequenceId.None;
    }

    /// <summary>
    /// knockdownType is not copied and keeps its default.
    /// </summary>
    public HitProperties(HitProperties original)
    {
		type = original.type;
		hitImpulse = original.hitImpulse;
		damage = original.damage;
		hitImpulseForce = original.hitImpulseForce;
		hitDamage = original.hitDamage;
		isKnockdown = original.isKnockdown;
		charged = original.charged;
		regenOnParry = original.regenOnParry;
		specialProperty = original.specialProperty;
		grabSequenceId = original.grabSequenceId;
    }

    public HitProperties(EHitType _type, EDamage _damage, EImpulse _hitImpulse, bool _isKnockdown, bool _charged, bool _regenOnParry, 
    GrabSequenceId _grabSequenceId = GrabSequenceId.None, ESpecialProperty _specialProperty = ESpecialProperty.None)
    {
        type = _type;
        isKnockdown = _isKnockdown;
        charged = _charged;
        grabSequenceId = _grabSequenceId;
        hitDamage = _damage;
        hitImpulseForce = _hitImpulse;
        regenOnParry = _regenOnParry;
        specialProperty = _specialProperty;
    }

    /// <summary>
    /// Each key is optional, and a missing key gives that field's default here; for the two enum
    /// levels that default is None, not the Light of the other constructors. The input must be a
    /// JSON object, and anything that does not come back as a dictionary fails at the cast or at
    /// the first ContainsKey.
    /// </summary>
    public HitProperties(string serializedHitProperties)
    {
        Dictionary<string, object> hitProperties = (Dictionary<string, object>)MiniJSON.Json.Deserialize(serializedHitProperties);

        if (hitProperties.ContainsKey(TYPE_KEY))
        {
        	type = (HitProperties.EHitType)Helper.GetInt(hitProperties[TYPE_KEY]);
        }
        else
        {
        	type = EHitType.Any;
        }
        
		if (hitProperties.ContainsKey(DAMAGES_KEY))
		{
    		damage = Helper.GetInt(hitProperties[DAMAGES_KEY]);
		}
		else
		{
			damage = 0;
		}
		        
		if (hitProperties.ContainsKey(HIT_IMPULSE_KEY))
		{
    		hitImpulse = Helper.GetInt(hitProperties[HIT_IMPULSE_KEY]);
		}
		else
		{
			hitImpulse = 0;
		}
		
		if (hitProperties.ContainsKey(DAMAGES_ENUM_KEY))
		{
			// The level may be stored as a name or a number. A name that Enum.Parse rejects is
			// logged and skipped, which leaves hitDamage at its initializer Light.
			if (hitProperties[DAMAGES_ENUM_KEY].GetType() == typeof(string))
			{
				try
				{
					hitDamage = (EDamage)(int)System.Enum.Parse(typeof(EDamage), (string)hitProperties[DAMAGES_ENUM_KEY]);
				}
				catch
				{
					Debug.LogWarning("Error while parsing " + (string)hitProperties[DAMAGES_ENUM_KEY] + " while trying to deserialize hit properties.");
				}
			}
			else
			{
				hitDamage = (EDamage)Helper.GetInt(hitProperties[DAMAGES_ENUM_KEY]);
			}
		}
		else
		{
			hitDamage = EDamage.None;
		}
		        
		if (hitProperties.ContainsKey(HIT_IMPULSE_ENUM_KEY))
		{
			// Same rule as for hitDamage; a rejected name leaves hitImpulseForce at Light.
			if (hitProperties[HIT_IMPULSE_ENUM_KEY].GetType() == typeof(string))
			{
				try
				{
					hitImpulseForce = (EImpulse)(int)System.Enum.Parse(typeof(EImpulse), (string)hitProperties[HIT_IMPULSE_ENUM_KEY]);
				}
				catch
				{
					Debug.LogWarning("Error while parsing " + (string)hitProperties[HIT_IMPULSE_ENUM_KEY] + " while trying to deserialize hit properties.");
				}
	    		
			}
			else
			{
				hitImpulseForce = (EImpulse)Helper.GetInt(hitProperties[HIT_IMPULSE_ENUM_KEY]);
			}
		}
		else
		{
			hitImpulseForce = EImpulse.None;
		}
		     
		if (hitProperties.ContainsKey(KNOCKDOWN_KEY))
		{
    		isKnockdown = Helper.GetBool(hitProperties[KNOCKDOWN_KEY]);
		}
		else
		{
			isKnockdown = false;
		}
		   
		
		if (hitProperties.ContainsKey(CHARGE_KEY))
		{
    		charged = Helper.GetBool(hitProperties[CHARGE_KEY]);
		}
		else
		{
			charged = false;
		}
       
       	if (hitProperties.ContainsKey(REGEN_ON_PARRY_KEY))
		{
    		regenOnParry = Helper.GetBool(hitProperties[REGEN_ON_PARRY_KEY]);
		}
		else
		{
			regenOnParry = true;
		}
		
		if (hitProperties.ContainsKey(GRAB_SEQUENCE_ID_KEY))
		{
    		grabSequenceId = (GrabSequenceId)Helper.GetInt(hitProperties[GRAB_SEQUENCE_ID_KEY]);
		}
		else
		{
			grabSequenceId = GrabSequenceId.None;
		}

		if (hitProperties.ContainsKey(SPECIAL_PROPERTY))
		{
    		specialProperty = (ESpecialProperty)Helper.GetInt(hitProperties[SPECIAL_PROPERTY]);
		}
		else
		{
			specialProperty = ESpecialProperty.None;
		}
    }

    /// <summary>
    /// Writes no da or hi entry, so reading the result back sets damage and hitImpulse to 0. The
    /// two enum levels are added as enum values, and the reader accepts them as either a name or a
    /// number.
    /// </summary>
    public string Serialize()
    {
        Dictionary<string, object> root = new Dictionary<string, object>();
        
        root.Add(TYPE_KEY, (int)type);
        
        root.Add(DAMAGES_ENUM_KEY, hitDamage);
        root.Add(HIT_IMPULSE_ENUM_KEY, hitImpulseForce);
        root.Add(KNOCKDOWN_KEY, isKnockdown);
        root.Add(CHARGE_KEY, charged);
        root.Add(REGEN_ON_PARRY_KEY, regenOnParry);
        root.Add(GRAB_SEQUENCE_ID_KEY, (int)grabSequenceId);
        root.Add(SPECIAL_PROPERTY, (int)specialProperty);
  
        return MiniJSON.Json.Serialize(root);
    }

    public override string ToString()
    {
    	return string.Format ("[HitProperties] type: {0} damage: {1} hitImpulse: {2} knockdown: {3} charged: {4} grabSequenceId: {5} dmgEnum {6} hitImpulseEnum {7} regenOnParry: {8} specialProperty: {9}",
    		type.ToString (), damage, hitImpulse, isKnockdown, charged, grabSequenceId.ToString (), hitDamage.ToString (), hitImpulseForce.ToString (), regenOnParry, specialProperty.ToString ());
    }

    /// <summary>
    /// HitProperties defines no == overload, so the null test here compares references and does not
    /// recurse. Together, these operators make if (hitProperties) mean not null.
    /// </summary>
    public static bool operator true (HitProperties hitProperties)
    {
        if (hitProperties != null)
            return true;
        else
        	return false;
    }

    public static bool operator false (HitProperties hitProperties)
    {
        if (hitProperties == null)
            return true;
        else
            return false;
    }
}

/// <summary>
/// Object resolves to UnityEngine.Object here, since System is not imported.
/// </summary>
public class HitInfo : Object
{
    public HitProperties hitProperties;
}
