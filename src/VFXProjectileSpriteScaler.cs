/*
 * Scales a sprite so that its inner radius, half its width minus its left border in world units,
 * matches a requested radius. colliderRadius derives a radius from a reference sphere collider's
 * largest world scale axis times a global size ratio, or returns −1 when no collider is set.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class VFXProjectileSpriteScaler : MonoBehaviour {

    public SphereCollider refSphereCollider;
    private SpriteRenderer sRenderer;

    private float radius = 0.5f;

    public float innerSpriteRadius
    {
        get
        {
            if (this.sRenderer == null)
            {
                this.sRenderer = this.GetComponent<SpriteRenderer>();
            }
            // For example, a 128-pixel-wide sprite with a 16-pixel border at 100 pixels per unit
            // gives (64 − 16) / 100 = 0.48, so SetRadius(0.96) sets local scale 2.
            return (this.sRenderer.sprite.rect.width * 0.5f - this.sRenderer.sprite.border.x)
                 / this.sRenderer.sprite.pixelsPerUnit;
        }
    }

    public float colliderRadius
    {
        get
        {
            if (this.refSphereCollider == null)
            {
                Debug.LogWarning("Missing reference collider, can't Set Sprite Size", gameObject);
                return -1f;
            }
            float radius = refSphereCollider.radius * Mathf.Max(refSphereCollider.transform.lossyScale.x, Mathf.Max(refSphereCollider.transform.lossyScale.y, refSphereCollider.transform.lossyScale.z));
            float finalradius = radius * Tweakables.instance.projectileSettings.spriteSizeRatio;
            return finalradius;
        }
    }
    
    public void SetRadius(float _radius)
    {
        // Zero or negative radii, including the −1 from colliderRadius, leave the scale unchanged.
        if (_radius <= 0f)
        {
            return;
        }
        this.radius = _radius;
        this.transform.localScale = Vector3.one * (this.radius / this.innerSpriteRadius);
    }

}
