/*
 * Pooled trail volume. A point is inside if it falls within the box's local x and z extents, at
 * any height. Once SetTriangleCollider has run, a point inside triangle a, b, c, flattened to the
 * object's height, also counts. An inactive object is readyToUse for the pool and contains
 * nothing. PoolableReset clears the triangle and size and activates the object; Desactivate and
 * OnGameReset switch it off.
 */
using UnityEngine;

public class TransformTrailCollider : TransformBoxCollider, IPoolable
{
    public bool gapOnRight { get; private set; }
	public bool drawCollider;
	public bool readyToUse
	{ 
		get
		{
            return !gameObject.activeSelf;
        }
	}
	public Vector3 a
	{
		get;
		private set;
	}
	public Vector3 b
	{
		get;
		private set;
	}
	public Vector3 c
	{
		get;
		private set;
	}

    Vector3 v0, v1;
    float dot00, dot01, dot02, dot11, dot12;
    float invDenom;
    bool _lastTrianglePointSet;
	public bool triangleColliderActive
    {
        get { return _lastTrianglePointSet; }
    }

    /// <summary>
    /// The empty override means instances do not register themselves with TransformColliderManager
    /// through the base Start.
    /// </summary>
    protected override void Start()
    { }

	void Update()
	{
		if(drawCollider)
			VFXGizmos.DrawPlane(transform.position, size, transform.forward, Color.green);
    }

	public void SetTriangleCollider(Vector3 a, Vector3 b, Vector3 c, bool gapOnRight)
    {
        this.gapOnRight = gapOnRight;
        // All three points take the object's height, so the triangle test works in the horizontal
        // plane.
        this.a = new Vector3(a.x, transform.position.y, a.z);
        this.b = new Vector3(b.x, transform.position.y, b.z);
        this.c = new Vector3(c.x, transform.position.y, c.z);

        v0 = this.c - this.a;
        v1 = this.b - this.a;
        dot00 = Vector3.Dot(v0, v0);
        dot01 = Vector3.Dot(v0, v1);
        dot11 = Vector3.Dot(v1, v1);
        // Cached barycentric terms: v0 runs from a to c and v1 from a to b, so Contains needs only
        // two dot products per query.
        invDenom = 1 / (dot00 * dot11 - dot01 * dot01);
        _lastTrianglePointSet = true;
    }

    public void UpdatePointC(Vector3 c)
    {
        this.c = c;
        // SetTriangleCollider flattens c again and rebuilds the cached terms.
        SetTriangleCollider(a, b, c, gapOnRight);
    }

	public override bool Contains(Vector3 position)
	{
        if (readyToUse)
            return false;

        Vector3 localPosition = transform.InverseTransformPoint(position);
        // y is not checked, so the box acts like a prism of unlimited height.
        if (-_halfSize.x <= localPosition.x && localPosition.x <= _halfSize.x
                              && -_halfSize.z <= localPosition.z && localPosition.z <= _halfSize.z)
            return true;
        
        if (!_lastTrianglePointSet)
            return false;

        // The query point is flattened to the triangle's height before the barycentric test.
        position.y = transform.position.y;
        float u, v;
        Vector3 v2 = position - a;
        dot02 = Vector3.Dot(v0, v2);
        dot12 = Vector3.Dot(v1, v2);
        u = (dot11 * dot02 - dot01 * dot12) * invDenom;
        v = (dot00 * dot12 - dot01 * dot02) * invDenom;

        // For a = (0,0,0), b = (0,0,1), c = (1,0,0) and a point at (0.25, y, 0.25): invDenom is 1,
        // u and v are both 0.25, and their sum of 0.5 is below 1, so the point is inside. Points
        // on the edge where u + v = 1 are excluded, while u = 0 or v = 0 is included.
        return u >= 0.0f && v >= 0.0f && u + v < 1.0f;
    }

    public void Desactivate()
    {
        gameObject.SetActive(false);
	}

	public void PoolableReset()
	{
        _lastTrianglePointSet = false;
        // A zero size collapses the box test to points whose local x and z are both exactly zero.
        size = Vector3.zero;
        gameObject.SetActive(true);
    }

	public void OnGameReset()
	{
		Desactivate();
	}
}
