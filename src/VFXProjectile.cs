/*
 * Base component for a projectile's visual effect, holding its identifiers, current State and
 * collider references, with virtual hooks that subclasses override for state changes, animator
 * callbacks and editor previewing. ExecuteInEditMode makes OnEnable run in the editor too, so the
 * runtime entry points check Application.isPlaying. In play mode, enabling the object calls Reset,
 * which reactivates the physic object. A context menu can fill the identifiers from the object's
 * name.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VFXProjectile : MonoBehaviour {

	public enum Category
	{
		Simple,
		Aiming,
		Special
	}

	public enum Type
	{
		VerySmallBullet,
		SmallBullet,
		MediumBullet,
		BigBullet,
		HealBullet,
		SpeedBullet,
		ClusterBigBullet,
		ClusterMediumBullet,
		DodgeBullet,
		FreeBullet,
		BouncingBullet,
		FuryBullet,
		ShieldBullet
	}

    public enum TypeParent
    {
        Cluster,
        Shield,
        Bullet
    }

	public enum Owner
	{
		Generic,
		MC,
		Avenger,
		Challenger,
		Father,
		Horn,
		Law,
		Maze,
		MotherShip,
		Nemesis,
		Scale,
		Voice,
		Wing,
		Wise
	}

	public enum State
	{
		None,
		Normal,
		Fade,
		Impact,
		Damage,
		Destroy,
		Transform,
        Special1,
        Special2
    }
    [System.Serializable] public class Identifiers
    {
        public Category category;
        public Type type;
        public Owner owner;

        public Identifiers(Category _category, Type _type, Owner _owner)
        {
            category = _category;
            type = _type;
            owner = _owner;
        }

        /// <summary>
        /// The result comes from the enum name text. ClusterBigBullet and ClusterMediumBullet give
        /// Cluster, ShieldBullet gives Shield, and every other type gives Bullet; Cluster is tested
        /// first.
        /// </summary>
        public TypeParent GetTypeParent()
        {
            if(type.ToString().Contains("Cluster"))
            {
                return TypeParent.Cluster;
            }
            else if (type.ToString().Contains("Shield"))
            {
                return TypeParent.Shield;
            }
            else
            {
                return TypeParent.Bullet;
            }
        }
    }
    public Identifiers identifiers;

	public State state;
	public Animator animator;

    [HideInInspector]
    public Projectile projectile;
    [HideInInspector]
    public GameObject physic;
    [HideInInspector]
    public Transform physicRootTr;
    [HideInInspector]
    public Transform hitColliderTr;
    [HideInInspector]
    public SphereCollider hitCollider;
    [HideInInspector]
    public Transform destructibleTriggerTr;
    [HideInInspector]
    public SphereCollider destructibleTrigger;
    [HideInInspector]
    public Transform physicCastColliderTr;
    [HideInInspector]
    public SphereCollider physicCastCollider;

    [HideInInspector]
    public float size = 1f;

	/// <summary>
	/// Subclasses write this when they change state; the base SetState leaves it untouched.
	/// </summary>
	public float stateDuration { get; set; }

    public float currentSize { get; private set; }

    [ContextMenu("Set Identifiers from GO's name")]
    public void GenerateIdentifiers()
    {
        if (Application.isPlaying) return;

        // Expects at least four underscore-separated parts, with parts 1 to 3 naming a Category,
        // Type and Owner exactly. For example, Proj_Simple_SmallBullet_MC gives Simple,
        // SmallBullet and MC, and part 0 is ignored. Enum.Parse throws if a part is not a member
        // name.
        string[] pName = gameObject.name.Split(char.Parse("_"));
        if (pName.Length < 4) return;

        identifiers.category = (VFXProjectile.Category)System.Enum.Parse(typeof(VFXProjectile.Category), pName[1]);
        identifiers.type = (VFXProjectile.Type)System.Enum.Parse(typeof(VFXProjectile.Type), pName[2]);
        identifiers.owner = (VFXProjectile.Owner)System.Enum.Parse(typeof(VFXProjectile.Owner), pName[3]);
    }

    public virtual void SetState(State newState)
    {
        state = newState;
    }

	public virtual void OnAnimatorStateEnter(string anim)
	{
        if (!Application.isPlaying)
            return;
    }
    public virtual void OnAnimatorStateEnterNone()
    {
        
    }
    public bool renderersEnabled { get; private set; }
    public void EnableRender(bool value)
    {
        Helper.SetRenderersActive(gameObject, value);

        renderersEnabled = value;
    }

    void OnEnable ()
	{
        if (!Application.isPlaying) return;

        Reset();
	}

	void OnDisable ()
	{
		if (!Application.isPlaying) return;
	}

	/// <summary>
	/// This only turns the physic object back on; subclasses call it first and then choose their
	/// starting state.
	/// </summary>
	public virtual void Reset ()
	{
        if (physic)
        {
            physic.SetActive (true);
        }
	}

    public virtual void Simulate()
    {}
    public virtual void Simulate(float customTime)
    { }
    public virtual void SimulateIn(Transform group, bool active)
    {}
    public virtual void SimulateIn(Transform group, bool active, float customTime)
    { }
}
