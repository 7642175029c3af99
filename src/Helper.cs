/*
 * Collects static helpers that gameplay code calls directly: hierarchy and component searches,
 * horizontal (XZ-plane) geometry and rotation, casting of boxed values, damage and impulse mapping
 * read from Tweakables and the current difficulty, and camera visibility tests. The longest chain
 * is path testing. IsRoundPathBlocked splits an arc into chords and tests each with an
 * IsPathBlocked overload. That overload runs a NavMesh raycast and, when it is clear and physics
 * checks are on, hands off to IsPathPhysicallyBlocked for a Physics raycast. The only mutable
 * static field is the lazily built layer mask behind ignoredPhysicLayersMask. Several helpers read
 * singletons such as GameManager, NavMeshManager, PawnManager or Tweakables, so those must exist
 * when the helpers are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MiniJSON;

public static class Helper
{
    #region Transform
    /// <summary>
    /// Upper bound, in degrees, on the arc angle covered by one chord in IsRoundPathBlocked.
    /// </summary>
    private const float maxRoundPathSectionAngle = 45f; // Value in degree
    /// <summary>
    /// Upper bound, in meters, on the arc length covered by one chord in IsRoundPathBlocked; the
    /// section count uses whichever of the two bounds needs more chords.
    /// </summary>
    private const float maxRoundPathSectionLength = 5f; // Value in meters

    /// <summary>
    /// Searches depth-first, starting with parentTransform itself, and compares names
    /// case-insensitively under the current culture. Children are visited in index order, inactive
    /// ones included. It returns the first match, or null when nothing in the subtree matches.
    /// </summary>
    public static Transform FindTransform(Transform parentTransform, string name)
    {
		Transform foundTransform = null;

		if (string.Equals(parentTransform.name, name, StringComparison.CurrentCultureIgnoreCase))
		{
			foundTransform = parentTransform;
        }
		else
		{
			for (int iChild = 0; iChild < parentTransform.childCount; iChild++)
			{
				Transform childTransform = parentTransform.GetChild(iChild);
				foundTransform = FindTransform(childTransform, name);
				// Unity's implicit bool conversion stops the loop at the first non-null result, so
				// an earlier sibling's subtree wins over a later one.
				if (foundTransform)
					break;
			}
		}

		return foundTransform;
    }
    #endregion

	#region Tag
	/// <summary>
	/// Looks only at the direct children of parent, not at parent itself or at grandchildren. Every
	/// T component on each child with a matching tag is appended in child order, and an empty array
	/// comes back when none match.
	/// </summary>
	public static T[] GetComponentsWithTag<T>(GameObject parent, string tag)
	{
		List<T> foundComponents = new List<T>();
		foreach(Transform childTr in parent.transform)
		{
			if (childTr.CompareTag(tag))
			{
				T[] componentsOnTransform = childTr.GetComponents<T>();
				foundComponents.AddRange(componentsOnTransform);
			}
		}

		return foundComponents.ToArray();
	}

    #endregion

    #region Physic computation

    /// <summary>
    /// Computes a launch velocity that covers the horizontal distance from start to end in airTime
    /// seconds under Physics.gravity. The height difference is dropped when deltaVec is flattened,
    /// so the arc ends at start's height. Example: distance 10, airTime 2 and gravity 9.81 give a
    /// pitch of atan(39.24/20), about 63 degrees, and a speed of 10/(2·cos 63°), about 11. The
    /// horizontal part is then 5 (10/2) and the vertical part about 9.81 (g·t/2).
    /// </summary>
    public static Vector3 GetInitialVelocity(Vector3 start, Vector3 end, float airTime)
    {
        Vector3 deltaVec = end - start;
        deltaVec = new Vector3(deltaVec.x, 0f, deltaVec.z);

        float horDist = deltaVec.magnitude;
        float gravity = -Physics.gravity.y;

        // horizontal (magnitude) = C2.sin(2alpha)
        // vertical (Y) = C.cos(alpha)
        // where alpha is angle of launch (3D)
        // C is vector magnitude.
        float timeOfFlight = airTime;
        float outYaw = horDist;

        // tan(theta) = gY/UOutYaw/UdTime
        // theta = atan ( gY*dT^2 / (2 * UOutYaw))
        float pitch = Mathf.Atan(gravity * timeOfFlight * timeOfFlight / (2f * outYaw));

        // UOutYaw/CUOutYaw(theta) =  UOutVelMagnitude/ UOutVelMagnitudeH
        float totalVel = outYaw / (timeOfFlight * Mathf.Cos(pitch));

        // final velocity -> apply to direction vector
        Vector3 normalizedDeltaVec = deltaVec.normalized;
        Vector3 velVec = normalizedDeltaVec * (totalVel);
        Vector3 upVec = Vector3.up * (totalVel);
        // RotateTowards tips the horizontal vector up toward vertical by exactly pitch radians.
        // Both vectors have the same length, so the large magnitude step leaves the speed at
        // totalVel.
        velVec = Vector3.RotateTowards(velVec, upVec, pitch, 9999f);

        return velVec;
    }

    /// <summary>
    /// Measures distance on the XZ plane and ignores y, so (0,5,0) and (3,0,4) are 5 apart.
    /// </summary>
    public static float GetDistance2DFromPoints(Vector3 pointA, Vector3 pointB)
    {
        Vector2 flatPointA = new Vector2(pointA.x, pointA.z);
        Vector2 flatPointB = new Vector2(pointB.x, pointB.z);
        return (flatPointA - flatPointB).magnitude;

    }

    /// <summary>
    /// Gives the same XZ measure squared, without the square root; compare it with a squared
    /// threshold, such as 25 for 5 meters.
    /// </summary>
    public static float GetSqrDistance2DFromPoints(Vector3 pointA, Vector3 pointB)
    {
        Vector2 flatPointA = new Vector2(pointA.x, pointA.z);
        Vector2 flatPointB = new Vector2(pointB.x, pointB.z);
        return (flatPointA - flatPointB).sqrMagnitude;
    }

    /// <summary>
    /// Extension form, so callers can write x.Square(); the int overload below is a plain static
    /// call.
    /// </summary>
    public static float Square(this float v)
    {
        return v * v;
    }

    public static int Square(int v)
    {
        return v * v;
    }

    #endregion

    /// <summary>
    /// Resources.Load takes a path relative to a Resources folder, without the file extension, and
    /// this method returns null when no such asset exists. The text is stripped by
    /// CleanContentForJson before parsing, and the parsed root is cast to a string-keyed
    /// dictionary.
    /// </summary>
    public static Dictionary<string, object> LoadDictionaryFromFile(string filePath)
    {
        string text = null;

        TextAsset textAsset = (TextAsset)Resources.Load( filePath );
        if ( textAsset == null )
        {
            return null;
        }
        text = textAsset.text;
        text = CleanContentForJson(text);
        return (Dictionary<string, object>)Json.Deserialize(text);
    }

	/// <summary>
	/// Removes line feeds, turns form feeds into spaces, then removes every space, so spaces inside
	/// JSON string values vanish too ("a b" becomes "ab"). Carriage returns and tabs are left as
	/// they are.
	/// </summary>
	public static string CleanContentForJson(string s)
	{
		s = s.Replace("\n", string.Empty);
		s = s.Replace('\f', ' ');
		s = s.Replace(" ", string.Empty);
        return s;
	}

    /// <summary>
    /// Searches in three steps and stops at the first hit: this object, then its children, then its
    /// parents. GetComponentInChildren checks the object itself before its children. With
    /// includeInactives, the child and parent searches also see inactive objects and take the first
    /// element of each result array. It returns null when no step finds the type.
    /// </summary>
    public static Component FindComponent(this Component comp, Type type, bool includeInactives = false)
    {
        Component o = comp.GetComponent(type);
        // Check if this gameobject has the actor
        if (o == null)
        {
            if (!includeInactives)
            {
                // Finding in children : does not take inactives...
                o = comp.GetComponentInChildren(type);
                // Finding in parent
                if (o == null)
                {
                    o = comp.GetComponentInParent(type);
                }
            }
            else
            {
                // Finding in children
                o = comp.GetComponentsInChildren(type, true).FirstOrDefault();
                // Finding in parent
                if (o == null)
                {
                    o = comp.GetComponentsInParent(type, true).FirstOrDefault();
                }
            }
        }

        return o;
    }

	// Useful also for equality inside unity, because Unity got margins of error for equality
	public static bool IsZero(this Vector3 v)
	{
		// Compares each component exactly, so (0.000001, 0, 0) is not zero here, while Vector3 ==
		// would call it equal to Vector3.zero.
		return v.x == 0 && v.y == 0 && v.z == 0;
	}

    /// <summary>
    /// Forwards through the transform to the Component overload, so the search order and
    /// includeInactives behave the same.
    /// </summary>
    public static Component FindComponent(this GameObject go, Type type, bool includeInactives = false)
    {
        return go.transform.FindComponent(type, includeInactives);
    }

    /// <summary>
    /// Type.GetType needs an assembly-qualified name for types outside the calling assembly and
    /// mscorlib. When the name does not resolve, this method returns null rather than throwing.
    /// </summary>
    public static Component AddComponentWithString(this GameObject go, string type)
    {
        Type t = Type.GetType(type);
        if (t != null)
        {
            return go.AddComponent(t);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Recurses through the whole hierarchy, and iterating a Transform yields every child, active
    /// or not, so inactive descendants change too. SetHideFlags and SetTags below walk the tree the
    /// same way.
    /// </summary>
    public static void SetLayers(this GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform t in go.transform)
        {
            t.gameObject.SetLayers(layer);
        }
    }

    public static void SetHideFlags(this GameObject go, HideFlags flag)
    {
        go.hideFlags = flag;
        foreach (Transform t in go.transform)
        {
            t.gameObject.SetHideFlags(flag);
        }
    }

    public static void SetTags(this GameObject go, string tag)
    {
        go.tag = tag;
        foreach (Transform t in go.transform)
        {
            t.gameObject.SetTags(tag);
        }
    }

	// Flat from the Y axis of the origin as reference for flatness
    public static Vector3 GetFlatVectorBetweenPoints(Vector3 origin, Vector3 destination)
    {
        // Keeps only x and z, so the result's length is the horizontal distance, not the 3D one.
        Vector3 vec = destination - origin;
        return new Vector3(vec.x, 0, vec.z);
    }

    /// <summary>
    /// Does nothing when the GameObject has no Pawn component.
    /// </summary>
    public static void SetPawnVisible(GameObject pawnGo, bool visible)
    {
        Pawn pawn = pawnGo.GetComponent<Pawn>();
        if (pawn)
        {
            pawn.SetVisible(visible);
        }
    }

    /// <summary>
    /// GetComponentsInChildren without the include-inactive flag returns only renderers on active
    /// objects. When disabling, every renderer found is turned off. When enabling, renderers on
    /// objects named "PawnCollider" are skipped and keep their current state.
    /// </summary>
    public static void SetRenderersActive(GameObject go, bool setActive)
    {
        if (go)
        {
            Renderer[] allRenderers = go.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in allRenderers)
            {
                if (setActive && string.Equals(r.gameObject.name, "PawnCollider"))
                {
                    continue;
                }

                r.enabled = setActive;
            }
        }
    }

    #region Casting

    /// <summary>
    /// Converts a boxed float, double, long, int or bool to float, with bool giving 1 or 0. Any
    /// other boxed type reaches the final cast, which throws InvalidCastException, and null throws
    /// at GetType.
    /// </summary>
    public static float GetFloat(object floatObject)
    {
        return floatObject.GetType() == typeof(float) ? (float)floatObject :
            floatObject.GetType() == typeof(double) ? (float)(double)floatObject :
            floatObject.GetType() == typeof(Int64) ? (long)floatObject :
            floatObject.GetType() == typeof(int) ? (int)floatObject :
            floatObject.GetType() == typeof(bool) ? (bool)floatObject ? 1 : 0 :
            (float)floatObject;
    }

    /// <summary>
    /// Returns true for a true bool or a nonzero float, double, long or int; 0 and 0.0 give false.
    /// Any other type fails at the final float cast.
    /// </summary>
    public static bool GetBool(object boolObject)
    {
        return boolObject.GetType() == typeof(bool) ? (bool)boolObject :
               (boolObject.GetType() == typeof(float) ? (float)boolObject :
               boolObject.GetType() == typeof(double) ? (double)boolObject :
               boolObject.GetType() == typeof(Int64) ? (Int64)boolObject :
               boolObject.GetType() == typeof(int) ? (int)boolObject :
               (float)boolObject) != 0;
    }

    /// <summary>
    /// Truncates fractional values toward zero, so 2.9 becomes 2 and -2.9 becomes -2. A long
    /// outside the int range keeps only its low 32 bits in the default unchecked context. A boxed
    /// bool reaches the final cast and throws.
    /// </summary>
    public static int GetInt(object intObject)
    {
        return intObject.GetType() == typeof(int) ? (int)intObject :
            intObject.GetType() == typeof(double) ? (int)(double)intObject :
            intObject.GetType() == typeof(Int64) ? (int)(long)intObject :
            intObject.GetType() == typeof(float) ? (int)(float)intObject :
            (int)intObject;
    }

    #endregion

    #region Layer Mask

    /// <summary>
    /// Returns a mask with one bit set, for the layer of the direct child named "PawnCollider"
    /// (layer 9 gives 512). It returns an empty mask when the pawn has no such child.
    /// </summary>
    public static LayerMask GetPawnLayerMask(Pawn pawn)
    {
        LayerMask excludedLayers = (LayerMask)0;
        Transform pawnColliderTr = pawn.transform.Find("PawnCollider");
        if (pawnColliderTr)
        {
            excludedLayers = (0x1 << pawnColliderTr.gameObject.layer); // + collider layer
        }
        return excludedLayers;
    }

    #endregion

    #region Geometry

    /// <summary>
    /// Normalizes, then scales, so the result points along vector with length size. A zero vector
    /// stays zero, because Vector3.Normalize returns zero for very small input.
    /// </summary>
    public static Vector3 SetVectorLength(Vector3 vector, float size)
    {
        Vector3 v = Vector3.Normalize(vector);
        return v *= size;
    }

    /// <summary>
    /// Gets the distance along the line as dot(planePoint - linePoint, n) / dot(lineVec, n), then
    /// moves from linePoint by that amount along lineVec's direction. When the dot product with the
    /// normal is within 0.01 of zero, it returns false and leaves intersection at zero. A negative
    /// length places the point behind linePoint.
    /// </summary>
    public static bool LinePlaneIntersection(out Vector3 intersection, Vector3 linePoint, Vector3 lineVec, Vector3 planeNormal, Vector3 planePoint)
    {
        intersection = Vector3.zero;
        float length;
        float dotDenominator;
        float dotNumerator = Vector3.Dot(planePoint - linePoint, planeNormal);
        dotDenominator = Vector3.Dot(lineVec, planeNormal);

        if (Mathf.Abs(dotDenominator) > 0.01f)
        {
            length = dotNumerator / dotDenominator;

            Vector3 lineOffset = Helper.SetVectorLength(lineVec, length);

            intersection = linePoint + lineOffset;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Works on XZ only. It solves |v1 + t(v2 - v1) - center|² = radius² for t and returns true
    /// when a root lies in [0,1], that is, when the circle's boundary crosses the segment. A
    /// segment wholly inside the circle has both roots outside [0,1] and gives false. Example: v1
    /// (0,0,0), v2 (10,0,0), center (5,0,0) and radius 1 give d 100, b -100, c 24 and delta 400, so
    /// r1 is 0.6 and the result is true.
    /// </summary>
    public static bool CircleSegmentIntersection(Vector3 v1, Vector3 v2, Vector3 center, float radius)
    {
        float d = (v2.x - v1.x) * (v2.x - v1.x) + (v2.z - v1.z) * (v2.z - v1.z);
        float b = 2 * ((v2.x - v1.x) * (v1.x - center.x) + (v2.z - v1.z) * (v1.z - center.z));
        float c = v1.x * v1.x + v1.z * v1.z + center.x * center.x + center.z * center.z - 2 * (v1.x * center.x + v1.z * center.z) - radius * radius;
        float delta = b * b - 4 * d * c;

        if (delta >= 0)
        {
            if (delta != 0)
            {
                float r1 = (-b + Mathf.Sqrt(delta)) / (2 * d);
                if (r1 >= 0 && r1 <= 1)
                {
                    return true;
                }
                float r2 = (-b - Mathf.Sqrt(delta)) / (2 * d);
                if (r2 >= 0 && r2 <= 1)
                {
                    return true;
                }
                return false;
            }
            else
            {
                // A zero discriminant means the segment's line touches the circle at one point,
                // and that point counts only when it lies on the segment.
                float r = -(b / (2 * d));
                if (r >= 0 && r <= 1)
                {
                    return true;
                }
            }
        }

        return false;
    }

    #endregion

    /// <summary>
    /// Maps each EDamage value to its DamageProperties entry in Tweakables damageSettings; None and
    /// any unlisted value fall back to the None entry.
    /// </summary>
    public static DamageProperties GetDamageProperties(EDamage damage)
    {
        DamageProperties dmgProp = null;
        switch (damage)
        {
            case EDamage.Light:
                dmgProp = Tweakables.instance.damageSettings.Light;
                break;
            case EDamage.Medium:
                dmgProp = Tweakables.instance.damageSettings.Medium;
                break;
            case EDamage.Big:
                dmgProp = Tweakables.instance.damageSettings.Big;
                break;
            case EDamage.XBig:
                dmgProp = Tweakables.instance.damageSettings.XBig;
                break;
            case EDamage.X2Big:
                dmgProp = Tweakables.instance.damageSettings.X2Big;
                break;
            case EDamage.X3Big:
                dmgProp = Tweakables.instance.damageSettings.X3Big;
                break;
            case EDamage.X4Big:
                dmgProp = Tweakables.instance.damageSettings.X4Big;
                break;
            case EDamage.Max:
                dmgProp = Tweakables.instance.damageSettings.Max;
                break;
            case EDamage.None:
            default:
                dmgProp = Tweakables.instance.damageSettings.None;
                break;
        }

        return dmgProp;
    }

    /// <summary>
    /// Chooses which field of the DamageProperties to return. When targetIsMc is false, or the
    /// difficulty is Medium, it returns the base damage. Hard uses hardModeDamage. Any other
    /// difficulty uses easyModeDamage, except that easyTutoDamage is returned while the arena boss
    /// pawn is named "Law" and its current phase number is below 3.
    /// </summary>
    public static float GetDamageFloat(EDamage damage, bool targetIsMc = false)
    {
        float dmg = 0f;

        DamageProperties prop = GetDamageProperties(damage);
        if (UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Medium || !targetIsMc)
        {
            dmg = prop.damage;
        }
        else if (UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Hard)
        {
            dmg = prop.hardModeDamage;
        }
        else
        {
            // Reached only on the non-Medium, non-Hard branch for a target flagged by targetIsMc,
            // so only that case needs the PawnManager singleton.
            AIPawn bossPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
            if (bossPawn != null && bossPawn.pawnName.Equals("Law") && bossPawn.aiPawnController.currentPhaseNumber < 3)
            {
                // Easy tuto specials damage
                return prop.easyTutoDamage;
            }
            dmg = prop.easyModeDamage;
        }


        return dmg;
    }

    /// <summary>
    /// Buckets a raw damage value against each tier's base damage in damageSettings, using &lt;= in
    /// ascending tier order. With Light at 10 and Medium at 20, both 15 and 20 map to Medium, and
    /// anything above X4Big becomes Max. Only exactly 0 gives None, so a negative value maps to
    /// Light. The tiers must be configured in increasing order for the buckets to hold.
    /// </summary>
    public static EDamage GetDamageEnum(float damage)
    {
        EDamage damogeEnumValue = EDamage.None;

        if (damage == 0f)
        {
            damogeEnumValue = EDamage.None;
        }
        else
        {
            if (damage <= Tweakables.instance.damageSettings.Light.damage)
            {
                damogeEnumValue = EDamage.Light;
            }
            else
            {
                if (damage <= Tweakables.instance.damageSettings.Medium.damage)
                {
                    damogeEnumValue = EDamage.Medium;
                }
                else
                {
                    if (damage <= Tweakables.instance.damageSettings.Big.damage)
                    {
                        damogeEnumValue = EDamage.Big;
                    }
                    else
                    {
                        if (damage <= Tweakables.instance.damageSettings.XBig.damage)
                        {
                            damogeEnumValue = EDamage.XBig;
                        }
                        else
                        {
                            if (damage <= Tweakables.instance.damageSettings.X2Big.damage)
                            {
                                damogeEnumValue = EDamage.X2Big;
                            }
                            else
                            {
                                if (damage <= Tweakables.instance.damageSettings.X3Big.damage)
                                {
                                    damogeEnumValue = EDamage.X3Big;
                                }
                                else
                                {
                                    if (damage <= Tweakables.instance.damageSettings.X4Big.damage)
                                    {
                                        damogeEnumValue = EDamage.X4Big;
                                    }
                                    else
                                    {
                                        damogeEnumValue = EDamage.Max;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return damogeEnumValue;
    }

    /// <summary>
    /// Returns fixed impulse magnitudes per tier, with None and unlisted values giving 0.
    /// GetImpulseFromFloat uses the same 200 and 400 boundaries, so each value returned here maps
    /// back to its own tier.
    /// </summary>
    public static float GetImpulseFloat(EImpulse impulse)
    {
        float imp = 0f;
        switch (impulse)
        {
            case EImpulse.Light:
                imp = 200.0f;
                break;
            case EImpulse.Medium:
                imp = 400.0f;
                break;
            case EImpulse.Big:
                imp = 1200.0f;
                break;
            case EImpulse.None:
            default:
                imp = 0f;
                break;
        }

        return imp;
    }

    /// <summary>
    /// Uses inclusive upper bounds: 150 and 200 map to Light, 400 to Medium, and 401 or 1200 to
    /// Big. Only exactly 0 maps to None, so negative inputs land in Light.
    /// </summary>
    public static EImpulse GetImpulseFromFloat(float impulse)
    {
        EImpulse eimp = EImpulse.None;

        if (impulse == 0f)
        {
            eimp = EImpulse.None;
        }
        else
        {
            if (impulse <= 200.0f)
            {
                eimp = EImpulse.Light;
            }
            else
            {
                if (impulse <= 400.0f)
                {
                    eimp = EImpulse.Medium;
                }
                else
                {
                    eimp = EImpulse.Big;
                }
            }
        }

        return eimp;
    }

    // This function creates a reference orientation quaternion from an initial vector to x and y axis
    // This way you can provide angles relatively to the initial vector's orientation
    public static Quaternion GetQuaternionRelativeToDirection(Vector3 toEnemy, float angleAroundX, float angleAroundY, bool alwaysTowardsZ = true)
    {
        // With alwaysTowardsZ, the direction is flipped so that z is not negative, and the yaw is
        // mirrored when x is positive. Example: (1,0,-1) flips to (-1,0,1) and keeps angleAroundY,
        // while (1,0,1) keeps its direction but negates angleAroundY.
        Vector3 workingToEnemy = toEnemy;
        if (alwaysTowardsZ)
        {
            if (workingToEnemy.z < 0)
            {
                workingToEnemy *= -1;
            }
            if (workingToEnemy.x > 0)
            {
                angleAroundY *= -1;
            }
        }
        Quaternion rotationY = Quaternion.AngleAxis(angleAroundY, Vector3.up);
        Quaternion rotationX = Quaternion.AngleAxis(angleAroundX, Vector3.right);
        // LookRotation builds the base frame, and multiplying on the right applies yaw and then
        // pitch about that frame's local axes. The angles are therefore relative to the direction,
        // not to world axes.
        return Quaternion.LookRotation(workingToEnemy) * rotationY * rotationX;
    }

    // This function give you the right/left (positive/negative) angle between a forward vector and an aimed direction around Y axis
    public static float GetOrientedAngleDegrees(Vector3 referenceForward, Vector3 aimDirection)
    {
        // For forward (0,0,1), this right vector is (1,0,0), so an aim of (1,0,0) gives +90 and
        // (-1,0,0) gives -90. Mathf.Sign returns 1 for 0, so an aim straight behind gives +180.
        // Vector3.Angle uses the full 3D vectors, so y components change the magnitude.
        Vector3 referenceRight = Vector3.Cross(Vector3.up, referenceForward);
        float angleInGradF = Vector3.Angle(aimDirection, referenceForward);
        float sign = Mathf.Sign(Vector3.Dot(aimDirection, referenceRight));
        float oriented = sign * angleInGradF; // [-180;180]
        return oriented;
    }

    public static float GetPositiveAngle(Vector3 referenceForward, Vector3 aimDirection)
    {
        // Shifts the result into [0,360): -90 becomes 270, and 45 stays 45.
        return (GetOrientedAngleDegrees(referenceForward, aimDirection) + 360) % 360; // [0;360]
    }

    /// <summary>
    /// rotationSpeed is in degrees per unit of deltaTime. Example: 90 degrees to go at 180 per
    /// second takes 0.5 s, so a deltaTime of 0.05 gives progress 0.1 and a 9-degree turn. Once a
    /// single frame covers the remaining time, progress caps at 1. The turn is horizontal only,
    /// because the slerp flattens both directions before LookAt.
    /// </summary>
    public static void ProgressiveRotate(Transform concernedTransform, Vector3 wantedDirection, float rotationSpeed, float deltaTime)
    {
        float angleToRotate = Vector3.Angle(concernedTransform.forward, wantedDirection);
        float timeToTake = angleToRotate / rotationSpeed;
        if (timeToTake > 0)
        {
            float progress = Mathf.Min(1, deltaTime / timeToTake);
            concernedTransform.LookAt(concernedTransform.position + Vector3HorizontalSlerp(concernedTransform.forward, wantedDirection, progress));
        }
    }

    /// <summary>
    /// Rotates the flattened start direction around Y by progress times the signed angle to the
    /// flattened end direction, and blends the length linearly. Example: start length 1, end length
    /// 3 and progress 0.5 give half the turn at length 2. Near-zero flat inputs log a warning, but
    /// the computation still runs.
    /// </summary>
    public static Vector3 Vector3HorizontalSlerp(Vector3 startDirection, Vector3 endDirection, float progress)
    {
        progress = Mathf.Clamp(progress, 0, 1);

        startDirection.y = 0;
        endDirection.y = 0;

        if (startDirection.sqrMagnitude < 0.1f || endDirection.sqrMagnitude < 0.1f)
        {
            Debug.LogWarning("Warning: too small argument in Vector3HorizontalSlerp. " + Time.time);
        }
        float angleToRotate = GetOrientedAngleDegrees(startDirection, endDirection);
        float angleToCurrentProgress = angleToRotate * progress;

        float minMagnitude = startDirection.magnitude;
        float maxMagnitude = endDirection.magnitude;
        Vector3 progressiveDirection = Quaternion.AngleAxis(angleToCurrentProgress, Vector3.up) * startDirection *
                                       (minMagnitude + (maxMagnitude - minMagnitude) * progress) / minMagnitude;

        return progressiveDirection;
    }

    public static Vector3 Vector3HorizontalCircularVerticalNormalSlerp(Vector3 startDirection, Vector3 endDirection, float progress)
    {
        // Interpolates the height linearly and applies it last, so only x and z come from the
        // horizontal slerp.
        float currentY = startDirection.y + (endDirection.y - startDirection.y) * progress;

        Vector3 lerpVec = endDirection;
        startDirection.y = endDirection.y = 0;
        // When either flat part is near zero, or the two are already aligned, the result falls
        // back to endDirection's x and z without calling the slerp.
        if (startDirection.sqrMagnitude > 0.01f && endDirection.sqrMagnitude > 0.01f && Vector3.Angle(startDirection, endDirection) > 0)
        {
            lerpVec = Vector3HorizontalSlerp(startDirection, endDirection, progress);
        }
        lerpVec.y = currentY;

        return lerpVec;
    }

    /// <summary>
    /// Deep-copies nested Dictionary&lt;string, object&gt; and List&lt;object&gt; values, recursing
    /// through CopyListAndSubLists. Every other value, including other collection types, is shared
    /// with the original.
    /// </summary>
    public static Dictionary<string, object> CopyDictAndSubDicts(Dictionary<string, object> original)
    {
        Dictionary<string, object> copy = new Dictionary<string, object>();
        foreach (KeyValuePair<string, object> e in original)
        {
            if (e.Value is Dictionary<string, object>)
            {
                copy.Add(e.Key, CopyDictAndSubDicts((Dictionary<string, object>)e.Value));
            }
            else if (e.Value is List<object>)
            {
                copy.Add(e.Key, CopyListAndSubLists((List<object>)e.Value));
            }
            else
            {
                copy.Add(e.Key, e.Value);
            }
        }

        return copy;
    }

    /// <summary>
    /// Does the same for lists, keeping element order; the two methods recurse into each other for
    /// mixed nesting.
    /// </summary>
    public static List<object> CopyListAndSubLists(List<object> original)
    {
        List<object> copy = new List<object>();
        foreach (object e in original)
        {
            if (e is Dictionary<string, object>)
            {
                copy.Add(CopyDictAndSubDicts((Dictionary<string, object>)e));
            }
            else if (e is List<object>)
            {
                copy.Add(CopyListAndSubLists((List<object>)e));
            }
            else
            {
                copy.Add(e);
            }
        }

        return copy;
    }

    public static bool IsTransformInFieldOfView(Transform targetTransform)
    {
        return IsPositionInFieldOfView(targetTransform.position);
    }

    /// <summary>
    /// Relies on Camera.main, which is null when no camera is tagged as main. Viewport x and y run
    /// from 0 to 1 across the screen. The margin accepts points up to 10% of the screen beyond each
    /// edge, and z &gt; 0 rejects points behind the camera.
    /// </summary>
    public static bool IsPositionInFieldOfView(Vector3 position)
    {
        Camera cam = Camera.main;
        Vector3 viewportPoint = cam.WorldToViewportPoint(position);
        // A little margin to let appear targets exactly on the frontier of the screen
        const float margin = 0.1f;
        return viewportPoint.x > -margin && viewportPoint.x < 1 + margin && viewportPoint.y > -margin && viewportPoint.y < 1 + margin && viewportPoint.z > 0;
    }

    public static bool CanTransformBeSeen(Transform targetTransform, float transformRadius = 0.5f)
    {
        return CanPositionBeSeen(targetTransform.position, transformRadius);
    }

    /// <summary>
    /// Tests four sample points rather than the position itself. The samples sit one meter to
    /// either side, perpendicular to the horizontal direction from the camera, each at the
    /// position's height and two meters above it. The first sample inside the field of view returns
    /// true.
    /// </summary>
    public static bool CanPositionBeSeen(Vector3 position, float positionMargin = 0.5f)
    {
        // Cuboid tests :
        Camera cam = Camera.main;
        Vector3 forwardVec = position - cam.transform.position;
        forwardVec.y = 0f;
        forwardVec.Normalize();
        // Rotating the flat forward vector by 90 degrees about up gives the horizontal right
        // vector, of unit length because forwardVec was normalized.
        Vector3 rightVec = Quaternion.AngleAxis(90f, Vector3.up) * forwardVec;

        // Testing head and feet :
        for (float coefX = -1; coefX <= 1; coefX += 2)
        {
            for (float coefY = 0; coefY <= 2; coefY += 2)
            {
                Vector3 directionalPosition = position + coefX * rightVec + new Vector3(0f, coefY, 0f);
                if (IsPositionInFieldOfView(directionalPosition))
                {
                    // If this position is visible then the transform can be considered visible
                    return true;
                }
            }
        }

        return false;
    }

    #region Gameplay

    /// <summary>
    /// GetComponentInParent checks this object first, then its ancestors. The method returns the
    /// owner's GameObject, or null when none carries GameplayObjectOwner.
    /// </summary>
    public static GameObject GetGameplayObjectOwner(GameObject go)
    {
        GameplayObjectOwner owner = go.GetComponentInParent(typeof(GameplayObjectOwner)) as GameplayObjectOwner;

        if (owner != null)
        {
            return owner.gameObject;
        }

        return null;
    }

    public static GameplayObjectOwner GetGameplayObjectOwnerComponent(GameObject go)
    {
        return go.GetComponentInParent(typeof(GameplayObjectOwner)) as GameplayObjectOwner;
    }

    /// <summary>
    /// Tests an arc that starts at pathStart and turns around circleCenter in the XZ plane through
    /// distance meters of arc; the sign of distance picks the turning direction. The arc is split
    /// into equal chords, each tested with IsPathBlocked, and the first blocked chord returns true.
    /// </summary>
    public static bool IsRoundPathBlocked(Vector3 pathStart, float distance, Vector3 circleCenter, bool checkPhysicCollisions = true,
        bool includeFly = false, bool includeEdges = true,
        bool includeBreakableGpe = true, bool includePhysicalBreakableGPE = false, bool logDebug = false)
    {
        float circlePerimeter = (pathStart - circleCenter).magnitude * 2 * 3.14f;

        // Angle depends on the circle's perimeter and the distance we'd like to travel

        float angle = 360f * distance / circlePerimeter;
        // Example: radius 10 gives a perimeter of about 62.8, and distance 20 spans about 114.6
        // degrees. That needs 3 sections by angle and 4 by length, so 4 sections of about 28.7
        // degrees are used. A distance of 0 gives 0 sections, and the method returns false.
        int sectionsForAngle = Mathf.CeilToInt(Mathf.Abs(angle) / maxRoundPathSectionAngle);
        int sectionsForDistance = Mathf.CeilToInt(Mathf.Abs(distance) / maxRoundPathSectionLength);
        int sections = Mathf.Max(sectionsForAngle, sectionsForDistance);
        float angleForOneSection = 360f * distance / (circlePerimeter * sections);

        Vector3 currentPoint = pathStart;
        for (int i = 0; i < sections; ++i)
        {
            // Each next point rotates the previous offset from the center around Y, so the radius
            // stays that of pathStart and any height difference from the center is kept.
            Vector3 nextPoint = Quaternion.AngleAxis(angleForOneSection, Vector3.up) * (currentPoint - circleCenter) + circleCenter;
            // Checking if the section is blocked
            if (IsPathBlocked(currentPoint, nextPoint, checkPhysicCollisions, includeFly, includeEdges, includeBreakableGpe, includePhysicalBreakableGPE, logDebug))
            {
                return true;
            }
            currentPoint = nextPoint;
        }
        return false;
    }

    /// <summary>
    /// Casts four navmesh-only rays of securityDistance from position, at -90, -30, 30 and 90
    /// degrees around testedSide. Any blocked ray returns false.
    /// </summary>
    public static bool IsPositionAwayFromEdges(Vector3 position, Vector3 testedSide, float securityDistance = 4f, bool includeFly = false, bool logDebug = false)
    {
        Vector3 consideredBorderVector = testedSide.normalized;
        for (int i = -90; i <= 90; i += 60)
        {
            Vector3 patienceVector = position + Quaternion.AngleAxis(i, Vector3.up) * consideredBorderVector * securityDistance;
            if (IsPathBlocked(position, patienceVector, false, includeFly, true, true, logDebug))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Discards the NavMeshHit and the collision position.
    /// </summary>
    public static bool IsPathBlocked(Vector3 pathStart, Vector3 pathEnd, bool checkPhysicCollisions = true,
                                     bool includeFly = false, bool includeEdges = true, bool includeBreakableGpe = false, bool includePhysicalBreakableGPE = false, bool logDebug = false)
    {
        NavMeshHit hit;
        Vector3 collisionPosition;
        return IsPathBlocked(pathStart, pathEnd, out hit, out collisionPosition, checkPhysicCollisions, includeFly, includeEdges, includeBreakableGpe, includePhysicalBreakableGPE, logDebug);
    }

    /// <summary>
    /// Keeps the collision position but discards the NavMeshHit.
    /// </summary>
    public static bool IsPathBlocked(Vector3 pathStart, Vector3 pathEnd, out Vector3 collisionPosition, bool checkPhysicCollisions,
                                     bool includeFly, bool includeEdges, bool includeBreakableGpe, bool includePhysicalBreakableGPE, bool logDebug = false)
    {
        NavMeshHit hit;

        return IsPathBlocked(pathStart, pathEnd, out hit, out collisionPosition, checkPhysicCollisions, includeFly, includeEdges, includeBreakableGpe, includePhysicalBreakableGPE, logDebug);
    }

    /// <summary>
    /// Built on first read and reused from the static field afterwards, with -1 marking it as not
    /// yet built. Taking the complement of the listed layers' mask means a raycast with it hits
    /// every layer except those.
    /// </summary>
    public static int ignoredPhysicLayersMask
    {
        get
        {
            if (_ignoredPhysicLayersMask == -1)
            {
                string[] ignoredLayers =
                    {
                        NORRELIAStrings.layerPlayerCharController,
                        NORRELIAStrings.layerPlayer,
                        NORRELIAStrings.layerSword,
                        NORRELIAStrings.layerNPCCharController,
                        NORRELIAStrings.layerNPC,
                        NORRELIAStrings.layerProjectile,
                        NORRELIAStrings.layerProjectileMC,
                        NORRELIAStrings.layerNPCSide,
                        NORRELIAStrings.layerFloor,
                        NORRELIAStrings.layerTrail,
                        NORRELIAStrings.layerBreakableFragment,
                        NORRELIAStrings.layerPhysicCast,
                        NORRELIAStrings.layerPlayerTrigger,
                        NORRELIAStrings.layerWater
                    };

                _ignoredPhysicLayersMask = ~LayerMask.GetMask(ignoredLayers);
            }

            return _ignoredPhysicLayersMask;
        }
    }

    static int _ignoredPhysicLayersMask = -1;

    /// <summary>
    /// Tests the navmesh first. The raycast mask starts from the default ground areas and adds the
    /// fly, edges and breakable areas as each flag asks. A navmesh hit returns true, with
    /// hit.position as the collision position. If the navmesh ray is clear, the physics test gives
    /// the result when checkPhysicCollisions is set; otherwise the result is false with a zero
    /// collision position.
    /// </summary>
    public static bool IsPathBlocked(Vector3 pathStart, Vector3 pathEnd, out NavMeshHit hit, out Vector3 collisionPosition, bool checkPhysicCollisions,
                                     bool includeFly, bool includeEdges, bool includeBreakableGpe, bool includePhysicalBreakableGPE = false, bool logDebug = false)
    {
        int layerMask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();

        if (includeFly)
        {
            layerMask |= UnitySingleton<NavMeshManager>.Instance.flyLayer;
        }

        if (includeEdges)
        {
            layerMask |= UnitySingleton<NavMeshManager>.Instance.edgesLayer;
        }
        if (includeBreakableGpe)
        {
            layerMask |= UnitySingleton<NavMeshManager>.Instance.breakableGPELayer;
        }

        bool collided = false;
        bool retried = false;

        if (NavMesh.Raycast(pathStart, pathEnd, out hit, layerMask))
        {
            collided = true;
            if (hit.mask == 0)
            {
                // The hit mask is equal to zero => the raycast can't pass between two navmesh polygon with a diffente mask : retrying with a slightly different positions
                pathEnd = pathStart + Quaternion.AngleAxis(1, Vector3.up) * (pathEnd - pathStart);

                // The nudge keeps the ray's length and changes only its direction. If the second
                // navmesh raycast is clear, the path counts as open there, and the physics test
                // then uses the nudged end point. If the second raycast hits, that hit supplies
                // the collision position.
                retried = true;
            }
        }
        // We haven't got a hit, (simple case)
        // or we have've got a hit, but we actually retried (different case)
        if (!collided || ((collided && retried && !NavMesh.Raycast(pathStart, pathEnd, out hit, layerMask))))
        {
            if (checkPhysicCollisions)
            {
                string[] ignoredLayers = null;
                // Setting includePhysicalBreakableGPE removes the breakable GPE layer from the
                // physics mask, so the ray passes through those colliders.
                if (includePhysicalBreakableGPE)
                {
                    ignoredLayers = new string[] { NORRELIAStrings.layerBreakableGPE };
                }
                return IsPathPhysicallyBlocked(pathStart, pathEnd, out collisionPosition,
                    notIgnoredLayers: null,
                    ignoredLayers: ignoredLayers,
                    logDebug: logDebug);
            }
            else
            {
                collisionPosition = Vector3.zero;
                return false;
            }
        }
        collisionPosition = hit.position;
        return true;
    }

    public static bool IsPathPhysicallyBlocked(Vector3 pathStart, Vector3 pathEnd, out Vector3 collisionPosition, string[] notIgnoredLayers = null, string[] ignoredLayers = null, bool logDebug = false)
    {
        collisionPosition = Vector3.zero;
        RaycastHit rHit;
        bool result = IsPathPhysicallyBlocked(pathStart, pathEnd, out rHit, notIgnoredLayers, ignoredLayers, logDebug);
        if (result)
        {
            collisionPosition = rHit.point;
        }

        return result;
    }

    /// <summary>
    /// Starts from ignoredPhysicLayersMask, adds back notIgnoredLayers, then removes ignoredLayers,
    /// so a layer named in both lists ends up excluded. The ray starts 0.2 above pathStart and runs
    /// parallel to pathStart→pathEnd at the same length, so it ends 0.2 above pathEnd.
    /// </summary>
    public static bool IsPathPhysicallyBlocked(Vector3 pathStart, Vector3 pathEnd, out RaycastHit rHit, string[] notIgnoredLayers = null, string[] ignoredLayers = null, bool logDebug = false)
    {
        int layerMask = ignoredPhysicLayersMask;

        if (notIgnoredLayers != null)
        {
            int notIgnoredMask = LayerMask.GetMask(notIgnoredLayers);
            layerMask |= notIgnoredMask;
        }

        if (ignoredLayers != null)
        {
            layerMask &= (~LayerMask.GetMask(ignoredLayers));
        }

        Vector3 rayVector = pathEnd - pathStart;
        float distance = rayVector.magnitude;
        return Physics.Raycast(pathStart + new Vector3(0f, 0.2f, 0f), rayVector / distance, out rHit, distance, layerMask);
    }

    /// <summary>
    /// Intersects two infinite lines in the XZ plane by writing each as A·x + B·z = C and applying
    /// Cramer's rule; the result has y 0. Example: (0,0)-(2,2) and (0,2)-(2,0) give det -8 and the
    /// point (1,0,1). Parallel or coincident lines return Vector3.zero.
    /// </summary>
    public static Vector3 LineIntersection2D(Vector3 line1Point1, Vector3 line1Point2, Vector3 line2Point1, Vector3 line2Point2)
    {
        double A1 = line1Point2.z - line1Point1.z;
        double B1 = line1Point1.x - line1Point2.x;
        double C1 = A1 * line1Point1.x + B1 * line1Point1.z;

        double A2 = line2Point2.z - line2Point1.z;
        double B2 = line2Point1.x - line2Point2.x;
        double C2 = A2 * line2Point1.x + B2 * line2Point1.z;

        double det = A1 * B2 - A2 * B1;
        if (det == 0)
        {
            // Lines are parallel
            return Vector3.zero;
        }
        else
        {
            // Note that we ignore y
            Vector3 result = Vector3.zero;
            result.x = (float)((B2 * C1 - B1 * C2) / det);
            result.z = (float)((A1 * C2 - A2 * C1) / det);
            return result;
        }
    }

    /// <summary>
    /// Returns the unsigned angle in degrees between the XZ projections, from 0 to 180, so unlike
    /// GetOrientedAngleDegrees it loses which side the vector is on.
    /// </summary>
    public static float GetFlatAngle(Vector3 v1, Vector3 v2)
    {
        v1.y = v2.y = 0;
        v1.Normalize();
        v2.Normalize();
        return Vector3.Angle(v1, v2);
    }

    /// <summary>
    /// Searches the object, then its active children, then its parents for a GameStateHandler, and
    /// falls back to Arena when none is found.
    /// </summary>
    public static GameState GetGameState(GameObject gameObject)
    {
        GameState gameState = GameState.Arena; // Default value

        GameStateHandler gameStateHandler = FindComponent(gameObject, typeof(GameStateHandler)) as GameStateHandler;
        if (gameStateHandler)
        {
            gameState = gameStateHandler.activeGameState;
        }

        return gameState;
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects. The first one whose GameStateHandler
    /// reports the requested state wins, and null comes back when none does.
    /// </summary>
    public static GameObject GetGameObjectWithingGameStateWithTag(string tag, GameState gameState)
    {
        GameObject foundGameObject = null;

        GameObject[] taggedGameObjects = GameObject.FindGameObjectsWithTag(tag);
        foreach (GameObject taggedGameObject in taggedGameObjects)
        {
            GameState taggedGameState = GetGameState(taggedGameObject);
            if (taggedGameState == gameState)
            {
                foundGameObject = taggedGameObject;
                break;
            }
        }

        return foundGameObject;
    }
    #endregion

    #region Game logic - Actors

    /// <summary>
    /// Uses the instigator pawn's damageModifier, or the neutral 1 when the hit has no instigator
    /// pawn.
    /// </summary>
    public static float GetFloatDamageModifier(HitResolution hitResolution)
    {
        float damageModifier = 1f;
        if (hitResolution.instigatorPawnOwner)
        {
            damageModifier = hitResolution.instigatorPawnOwner.damageModifier;
        }

        return damageModifier;
    }

    #endregion

    #region List
    /// <summary>
    /// Gathers T from every root object that GetAllObjectsInScene returns, inactive descendants
    /// included. Starting from roots means each component is reached once, through its own root.
    /// </summary>
    public static List<T> GetAllObjectsOfTypeInScene<T>() where T : Component
    {
        List<GameObject> rootObjects = GetAllObjectsInScene(true);
        List<T> results = new List<T>();
        foreach (GameObject go in rootObjects)
        {
            results.AddRange(go.GetComponentsInChildren<T>(true));
        }
        return results;
    }
    #endregion

    #region GameObject
    /// <summary>
    /// Resources.FindObjectsOfTypeAll also returns inactive objects. The hideFlags test is an exact
    /// match, so an object with NotEditable combined with another flag is still kept.
    /// </summary>
    public static List<GameObject> GetAllObjectsInScene(bool bOnlyRoot)
    {
        GameObject[] objectsInScene = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));

        List<GameObject> gameObjects = new List<GameObject>();

        foreach (GameObject go in objectsInScene)
        {
            if (bOnlyRoot && go.transform.parent != null)
                continue;

            if (go.hideFlags == HideFlags.NotEditable || go.hideFlags == HideFlags.HideAndDontSave)
                continue;

            gameObjects.Add(go);
        }

        return gameObjects;
    }
    #endregion

    /// <summary>
    /// Treats zero as sharing the sign of anything: SameSign(0, -3) is true, while SameSign(2, -3)
    /// is false.
    /// </summary>
    public static bool SameSign(float a, float b)
    {
        return (a * b >= 0f);
    }

    /// <summary>
    /// Returns a unit direction that turns currentVelocity toward the horizontal direction to the
    /// target. timeToRotate is the angle between them divided by rotationSpeed, and each call adds
    /// Time.deltaTime / timeToRotate of the velocity difference. Example: 90 degrees at
    /// rotationSpeed 180 gives 0.5, so a deltaTime of 0.02 moves 4% of the way. A target straight
    /// above or below normalizes to zero, and zero is returned.
    /// </summary>
    public static Vector3 GetAimDirection(Vector3 currentPosition, Vector3 targetPosition, Vector3 currentVelocity, float currentSpeed, float rotationSpeed)
    {
        if (rotationSpeed == 0)
        {
            // This is a way to keep the current rotation since it will have no change to apply to the velocity
            return currentVelocity.normalized;
        }
        Vector3 aimDirection = GetFlatVectorBetweenPoints(currentPosition, targetPosition).normalized;
        if (aimDirection.sqrMagnitude > 0.1f)
        {
            Vector3 aimVelocity = aimDirection * currentSpeed;
            aimVelocity.y = 0;
            float rotationNeededAngle = Vector3.Angle(currentVelocity, aimVelocity);

            float timeToRotate = rotationNeededAngle / rotationSpeed;

            // Turns short enough to finish within 0.01 time units snap straight to the aim
            // direction.
            if (timeToRotate > 0.01f || timeToRotate < -0.01f)
            {
                Vector3 diffVelocity = aimVelocity - currentVelocity;
                diffVelocity.y = 0;
                return (currentVelocity + (diffVelocity * Time.deltaTime / timeToRotate)).normalized;
            }
            else
            {
                return aimDirection;
            }
        }
        else
        {
            return aimDirection;
        }
    }

    /// <summary>
    /// Reports only whether the HashManager singleton is available.
    /// </summary>
    public static bool IsInGameScene(Transform t = null)
    {
        bool isInGameScene = false;
        if (UnitySingleton<HashManager>.IsAvailable())
        {
            isInGameScene = true;
        }
        return isInGameScene;
    }

    /// <summary>
    /// Changes only direct children; the transform's own GameObject and deeper descendants keep
    /// their own active flags.
    /// </summary>
    public static void SetActiveAllChildren(Transform transform, bool enable)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// Returns the Animator on the same GameObject as the first PawnAnimEventHandler found on the
    /// object or its active children, or null when there is none.
    /// </summary>
    public static Animator GetPawnAnimator(GameObject pawnGameObject)
    {
        Animator pawnAnimator = null;
        PawnAnimEventHandler eventHandler = pawnGameObject.GetComponentInChildren<PawnAnimEventHandler>();
        if (eventHandler)
        {
            pawnAnimator = eventHandler.GetComponent<Animator>();
        }

        return pawnAnimator;
    }

    /// <summary>
    /// An IGSPawn supplies its model's Animator directly. Otherwise FindComponent looks on the
    /// object, then its children including inactive ones, then its parents.
    /// </summary>
    public static Animator GetIGSActorAnimator(GameObject actor)
    {
        Animator actorAnim = null;
        IGSPawn pawn = actor.GetComponent<IGSPawn>();
        if (pawn)
        {
            actorAnim = pawn.model.GetComponent<Animator>();
        }
        else
        {
            actorAnim = actor.FindComponent(typeof(Animator), true) as Animator;
        }

        return actorAnim;
    }

    /// <summary>
    /// Returns true only while the GrabManager singleton exists, a sequence is in process and
    /// useNewIGSSystem is set.
    /// </summary>
    public static bool RuntimeUsingNewIGSSystem()
    {
        bool usingNewIGSSystem = false;
        if (UnitySingleton<GrabManager>.IsAvailable())
        {
            if (UnitySingleton<GrabManager>.Instance.sequenceInProcess && UnitySingleton<GrabManager>.Instance.useNewIGSSystem)
            {
                usingNewIGSSystem = true;
            }
        }

        return usingNewIGSSystem;
    }

    #region Enums

    /// <summary>
    /// Refills enums, in Enum.GetValues order, with every value of TEnum whose name contains
    /// bossName, using a case-sensitive, culture-sensitive substring test. A null list is created
    /// and an existing one is cleared first. An empty bossName matches every value. It returns
    /// false, leaving the list untouched, only when TEnum is not an enum.
    /// </summary>
    public static bool GetEnumsForTypeAndBoss<TEnum>(string bossName, ref List<TEnum> enums) where TEnum : struct, IConvertible
    {
        if (typeof(TEnum).IsEnum == false)
        {
            Debug.LogError("TEnum must be an enumerated type");
            return false;
        }

        if (enums == null)
        {
            enums = new List<TEnum>();
        }
        else
        {
            enums.Clear();
        }

        foreach (var val in Enum.GetValues(typeof(TEnum)))
        {
            string enumStr = val.ToString();
            if (enumStr.IndexOf(bossName) >= 0)
            {
                enums.Add((TEnum)val);
            }
        }

        return true;
    }

	#endregion

	#region Int/Float to string

    /// <summary>
    /// Splits a time in seconds into hours, minutes, seconds and hundredths. Example: 3725.678
    /// gives 1 hour, 2 minutes, 5 seconds and 67 hundredths, shown as "1:02:05", or "1:02:05:67"
    /// with showMilliseconds. hourDoubleDigit pads the hours to "01".
    /// </summary>
    public static string TimeToString(float time, bool showMilliseconds = false, bool hourDoubleDigit = false)
    {
        int hours = (int)time / 3600;
        int minutes = (int)(time / 60) - (hours * 60);
        int seconds = (int)time - (hours * 60 * 60) - (minutes * 60);
        int milliseconds = (int)(time * 100) - (hours * 60 * 60 * 100) - (minutes * 60 * 100) - (seconds * 100);
        return (hourDoubleDigit ? hours.ToString("00") : hours.ToString()) + ":" + minutes.ToString("00") + ":" + seconds.ToString("00") + (showMilliseconds ? ":" + milliseconds.ToString("00") : string.Empty);
    }

	#endregion

	public static Color GetRandomDebugProjectileColor()
	{
		// Random.Range with int arguments excludes the upper bound, so any index of
		// projGroupDebugColors can be picked.
		return Tweakables.instance.projectileSettings.projGroupDebugColors[UnityEngine.Random.Range(0, Tweakables.instance.projectileSettings.projGroupDebugColors.Length)];
	}

	#region Combat 2d

	// This function will constrain a direction in Combat 2d
	public static Vector3 GetCombat2dConstrainedDirection(Transform combat2DTransform, Vector3 direction)
	{
		// Drops the component along combat2dReference's local z axis. TransformDirection ignores
		// the reference's position, so for directions only its rotation matters.
		Vector3 distInCombat2dRefSpace = UnitySingleton<GameManager>.Instance.combat2dReference.InverseTransformDirection(direction);
		distInCombat2dRefSpace.z = 0f;
		return UnitySingleton<GameManager>.Instance.combat2dReference.TransformDirection(distInCombat2dRefSpace);
	}

	// This function will constrain a position in Combat 2d
	public static Vector3 GetCombat2dConstrainedPosition(Transform combat2DTransform, Vector3 position)
	{
		// Projects the point onto combat2dReference's local XY plane by zeroing its local z, then
		// converts it back to world space.
		Vector3 distInCombat2dRefSpace = UnitySingleton<GameManager>.Instance.combat2dReference.InverseTransformPoint(position);
		distInCombat2dRefSpace.z = 0f;
		return UnitySingleton<GameManager>.Instance.combat2dReference.TransformPoint(distInCombat2dRefSpace);
	}

	public static bool IsPositionCombat2dConstrained(Transform combat2DTransform, Vector3 position)
	{
		// Uses a tolerance of 0.001 in combat2dReference's local z units.
		return Mathf.Abs(UnitySingleton<GameManager>.Instance.combat2dReference.InverseTransformPoint(position).z) < .001f ? true : false;
	}

    #endregion

    public static bool IsGameInMainMenu()
    {
        // Compares the active scene's name with three fixed names; any other scene counts as not
        // in the main menu.
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ScenesMenu" ||
                UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "EngagementScreen" ||
                UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SplashScreens";
    }


    /// <summary>
    /// Adds AkGameObj only when the object is non-null and lacks one. isEnvironmentAware is set to
    /// false only on a component this method adds, so an existing component keeps its setting.
    /// </summary>
    public static void AddAkGameObjIfNecessary(GameObject go)
    {
        if (go != null && go.GetComponent<AkGameObj>() == null)
        {
            AkGameObj akGameObj = go.AddComponent<AkGameObj>();
            akGameObj.isEnvironmentAware = false;
        }
    }
}
