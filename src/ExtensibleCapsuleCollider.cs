/*
 * Stretches this object's capsule between two transforms each frame. For example, start (0,0,0)
 * and end (0,4,0) give position (0,2,0) and height 4.
 */
using UnityEngine;

public class ExtensibleCapsuleCollider : MonoBehaviour 
{	
	public Transform startTransform;
	public Transform endTransform;
	
	private CapsuleCollider c;
	
	void Start () 
	{
		c = GetComponent<CapsuleCollider>();
	}
	
	void Update () 
	{
		if (c != null)
		{					
			c.transform.position = (startTransform.position + endTransform.position) / 2.0f;
			c.height = (startTransform.position - endTransform.position).magnitude;			
		}
	}
}
