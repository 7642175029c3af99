/*
 * Renders a pooled trail as a LineRenderer through the recorded points of a
 * TrailProjectileProperty. Init sets the width and wakes the trail. ManualUpdate, which is not a
 * Unity message, copies the points into the line on each call and sets the shader length. Clear
 * hides the line and marks it sleeping, which the pool reads as ready to use. With useAppendices,
 * the line gets one extra point before the first and one after the last, each extended along the
 * end segment's direction.
 */
using UnityEngine;

public class VFXProjectileTrail : MonoBehaviour, IPoolable {

    private LineRenderer lineRenderer;

    /// <summary>
    /// True from Awake until Init succeeds; ManualUpdate does nothing while it is set.
    /// </summary>
    private bool isSleeping;
    private TrailProjectileProperty trailProjProperties;
    public bool useAppendices;

    private void Awake()
    {
        this.lineRenderer = this.GetComponent<LineRenderer>();
        Clear();
    }

    public void ManualUpdate()
    {
        if(this.isSleeping || this.lineRenderer == null) return;

        // set num position
        if (this.useAppendices)
        {
            // Appendices add two vertices, so 5 recorded points become 7, with recorded point i
            // stored at index i + 1.
            this.lineRenderer.SetVertexCount(this.trailProjProperties.points.Count + 2);
        } else {
            this.lineRenderer.SetVertexCount(this.trailProjProperties.points.Count);    
        }
        
        //set length
        float length = GetLength() + this.lineRenderer.material.GetFloat("_StartEndSoftness");
        // Length is the sum of the colliders' z sizes plus the material's _StartEndSoftness; for
        // example, colliders of 1 and 2 with softness 0.5 give 3.5.
        this.lineRenderer.material.SetFloat("_Length", length);        
        
        // set points
        if (this.useAppendices)
        {
            for (int i = 0; i < this.trailProjProperties.points.Count; i++)
            {
                this.lineRenderer.SetPosition(i+1, this.trailProjProperties.points[i].recordPosition.position);
            }
        } else {
            for (int i = 0; i < this.trailProjProperties.points.Count; i++)
            {
                this.lineRenderer.SetPosition(i, this.trailProjProperties.points[i].recordPosition.position);
            }   
        }
        

        // set first and last points direction
        if (this.useAppendices)
        {
            // Each appendix sits one unit beyond its end point along the normalized direction of
            // the nearest segment. This reads the first two and last two points, so at least two
            // are needed.
            Vector3 startDir = (this.trailProjProperties.points[1].recordPosition.position - this.trailProjProperties.points[0].recordPosition.position).normalized;
            this.lineRenderer.SetPosition(0, this.trailProjProperties.points[0].recordPosition.position - startDir);

            Vector3 endDir = (this.trailProjProperties.points[this.trailProjProperties.points.Count-1].recordPosition.position - this.trailProjProperties.points[this.trailProjProperties.points.Count-2].recordPosition.position).normalized;
            this.lineRenderer.SetPosition(this.trailProjProperties.points.Count+1, this.trailProjProperties.points[this.trailProjProperties.points.Count-1].recordPosition.position + endDir);
        }
    }

    /// <summary>
    /// Needs the LineRenderer found in Awake and a non-null property set, or it logs a warning and
    /// returns before waking. Width is the property width plus the material's _EdgesSoftness,
    /// applied to both line ends and to _Width; for example, 0.2 plus 0.05 gives 0.25.
    /// </summary>
    public void Init(TrailProjectileProperty _trailProjProperties)
    {
        if ( this.lineRenderer == null)
        {
            Debug.LogWarning("no LineRenderer on this Trail", this.gameObject);
            return;
        }

        this.trailProjProperties = _trailProjProperties;
        if (this.trailProjProperties == null)
        {
            Debug.LogWarning("no TrailProjectileProperties for this Trail", this.gameObject);
            return;
        }
        
        float width = this.trailProjProperties.width + this.lineRenderer.material.GetFloat("_EdgesSoftness");
        this.lineRenderer.SetWidth(width, width);
        this.lineRenderer.material.SetFloat("_Width", width);

        this.lineRenderer.enabled = true;
        this.isSleeping = false;
    }

    /// <summary>
    /// Hides the line, drops its vertices and marks the trail sleeping, so readyToUse becomes true;
    /// all three IPoolable hooks below end here.
    /// </summary>
    public void Clear()
    {
        if (this.lineRenderer != null)
        {
            this.lineRenderer.enabled = false;
            this.lineRenderer.SetVertexCount(0);
        }
        this.isSleeping = true;
        
    }

    /// <summary>
    /// Returns 0 when the properties or colliders are missing or the collider list is empty.
    /// </summary>
    private float GetLength()
    {
        float length = 0f;
        if( this.trailProjProperties == null || this.trailProjProperties.colliders == null || this.trailProjProperties.colliders.Count < 1) return length;

        for (int i = 0; i < this.trailProjProperties.colliders.Count; i++)
        {
            length += this.trailProjProperties.colliders[i].size.z;
        }
        
        return length;
    }


    #region IPoolable
    /// <summary>
    /// The pool sees the trail as free exactly while it is sleeping.
    /// </summary>
    public bool readyToUse { get { return this.isSleeping; } }

    public void Desactivate()
    {
        Clear();
    }

    public void PoolableReset()
    {
        Clear();
    }

    public void OnGameReset()
    {
        Clear();
    }
    #endregion
}
