/*
 * Provides a lazily created singleton that tracks the main camera and tests whether a game object
 * can be seen by casting rays from screen space. GOVisibilityInfo projects the bounds of the
 * tagged skinned renderers to a screen rectangle, casts a 4x4 grid of rays through it, and decides
 * visibility from which collider each ray hits first. Results are kept per object in
 * goVisibilities. Screen and world conversions go through the adapted positions of
 * RenderTextureManager. MainCamera stays null until CameraHelper.Update has run, and Refresh reads
 * its far clip plane.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraHelper
{
    private static CameraHelper instance = null;

    /// <summary>
    /// The constructor builds both masks by inverting the listed layers: the MC mask leaves out NPC
    /// layers, and the NPC mask leaves out player layers.
    /// </summary>
    public LayerMask visibleNPCLayerMask;
    public LayerMask visibleMCLayerMask;

    Camera mainCamera;

    /// <summary>
    /// Keyed by object only; the layer mask is passed on each call, so one entry serves every mask
    /// it is tested with.
    /// </summary>
    public Dictionary<GameObject, GOVisibilityInfo> goVisibilities = new Dictionary<GameObject, GOVisibilityInfo>();

    string[] unvisibleMCLayers = new string[] { NORRELIAStrings.layerSword, NORRELIAStrings.layerProjectile, NORRELIAStrings.layerProjectileMC, NORRELIAStrings.layerNPCSide, NORRELIAStrings.layerNPC, NORRELIAStrings.layerNPCCharController, NORRELIAStrings.layerPhysicCast, NORRELIAStrings.layerWater, NORRELIAStrings.layerFloor };
    string[] unvisibleNPCLayers = new string[] { NORRELIAStrings.layerSword, NORRELIAStrings.layerProjectile,  NORRELIAStrings.layerProjectileMC, NORRELIAStrings.layerPlayer, NORRELIAStrings.layerPlayerCharController, NORRELIAStrings.layerNPCSide, NORRELIAStrings.layerPhysicCast, NORRELIAStrings.layerWater, NORRELIAStrings.layerFloor };
    public CameraHelper()
    {
        visibleMCLayerMask = ~LayerMask.GetMask(unvisibleMCLayers);
        visibleNPCLayerMask = ~LayerMask.GetMask(unvisibleNPCLayers);
    }

    public static CameraHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CameraHelper();
            }
            return instance;
        }
    }

    public Camera MainCamera
    {
        get { return mainCamera; }
    }

    /// <summary>
    /// The owner has to call this; it re-reads Camera.main so that MainCamera follows camera
    /// switches.
    /// </summary>
    public void Update()
    {
        if (Camera.main != mainCamera)
        {
            mainCamera = Camera.main;
        }
    }

    public GOVisibilityInfo IsGameObjecVisible(GameObject gameObject, LayerMask visibleLayerMask)
    {
        GOVisibilityInfo info = null;
        if (goVisibilities.ContainsKey(gameObject))
        {
            info = goVisibilities[gameObject];
        }

        if (info == null)
        {
            // The constructor already refreshes, so a new entry is returned without a second
            // Refresh.
            info = new GOVisibilityInfo(gameObject, visibleLayerMask);
            goVisibilities.Add(gameObject, info);
            return info;
        }
        else
        {
            info.Refresh(visibleLayerMask);
        }

        return info;
    }

    public static Vector3 GetWorldToScreenPoint(Vector3 worldPosition)
    {
        return RenderTextureManager.GetInverseAdaptedScreenPosition(Camera.main.WorldToScreenPoint(worldPosition));
    }

    public static Ray GetScreenPositionToRay(Vector3 screenPosition)
    {
        return Camera.main.ScreenPointToRay(RenderTextureManager.GetAdaptedScreenPosition(screenPosition));
    }
}

public class GOVisibilityInfo
{
    public GameObject gameObject;
    public bool isVisible;
    public bool completlyVisible;
    public RaycastHit colliderBehind;
    public float lastTest;
    public AABB aabb;

    private Renderer[] cacheRenders;
    private RaycastHit[] hits;

    public GOVisibilityInfo(GameObject go, LayerMask visibleLayerMask)
    {
        gameObject = go;
        // A value of -1 never equals a frame count, so the first Refresh always runs.
        lastTest = -1.0f;
        // Only skinned renderers with the visible-renderer tag count toward the bounds; if there
        // are none, the screen rectangle is empty.
        cacheRenders = Helper.GetComponentsWithTag<SkinnedMeshRenderer>(go, NORRELIAStrings.tagVisibleRenderer);
        // Each ray reports at most 10 hits, and further colliders along that ray are left out.
        hits = new RaycastHit[10];
        Refresh(visibleLayerMask);
    }

    public void Refresh(LayerMask visibleLayerMask)
    {
        if (lastTest != Time.frameCount)
        {
            AABB aabb = GetAABB(gameObject);
            this.aabb = aabb;

            isVisible = false;
            completlyVisible = true;
            RaycastHit hit = new RaycastHit();
            hit.distance = Mathf.Infinity;

            Transform parent = gameObject.transform.parent;

            // i and j run from 1 to 4, sampling at 1/6 through 4/6 of the rectangle: for a box
            // from x=100 to x=700, rays go through x=200, 300, 400 and 500.
            for (int i = 1; i < 5; i++)
            {
                for (int j = 1; j < 5; j++)
                {
                    Vector3 p = new Vector3((((aabb.max.x - aabb.min.x) * i) / 6.0f) + aabb.min.x, (((aabb.max.y - aabb.min.y) * j) / 6.0f) + aabb.min.y, 0);
                    Ray ray = CameraHelper.GetScreenPositionToRay(p);
                    int numColliders = Physics.RaycastNonAlloc(ray, hits, CameraHelper.Instance.MainCamera.farClipPlane, visibleLayerMask);
                    bool founded = false;
                    RaycastHit closestHit = new RaycastHit();
                    closestHit.distance = Mathf.Infinity;
                    Collider closestHitCollider = null;
                    for (int idx = 0; idx < numColliders; idx++)
                    {
                        RaycastHit currentHit = hits[idx];
                        Collider currentCollider = currentHit.collider;
                        // Trigger colliders count neither as the nearest hit nor as the object
                        // itself.
                        if (!currentCollider.isTrigger)
                        {
                            if (currentHit.distance < closestHit.distance)
                            {
                                closestHit = currentHit;
                                closestHitCollider = currentCollider;
                            }
                            // A collider counts as the object when it lies under the object's
                            // parent transform, so other objects under the same parent count too.
                            if (currentCollider.transform.IsChildOf(parent))
                            {
                                founded = true;
                            }
                        }
                    }
                    // Rays that never reach the object leave the result unchanged. A ray that
                    // reaches it counts as seeing it only if the object's collider is the nearest
                    // non-trigger hit, and one blocked ray clears completlyVisible.
                    if (founded)
                    {
                        bool isChild = closestHitCollider.transform.IsChildOf(parent);
                        completlyVisible &= isChild;
                        isVisible |= isChild;
                        // Keeps the nearest first hit across all rays that reached the object,
                        // which may be the object itself or something blocking it.
                        if (hit.distance > closestHit.distance)
                        {
                            hit = closestHit;
                        }
                    }
                }
            }
            // completlyVisible stays true only if at least one ray saw the object.
            completlyVisible &= isVisible;
            colliderBehind = hit;
            // If no ray reached the object at all, it is reported as visible and completely
            // visible rather than hidden.
            if (colliderBehind.collider == null)
            {
                completlyVisible = true;
                isVisible = true;
            }
        }
    }

    public AABB GetAABB(GameObject gameObject)
    {
        Bounds totalBounds= new Bounds();
        if (cacheRenders == null || cacheRenders.Length==0)
        {
            return new AABB();
        }

        // Starts from the first renderer's bounds because a default Bounds would stretch the box
        // out to the world origin.
        totalBounds = cacheRenders[0].bounds;
        for (int i = 0; i < cacheRenders.Length; i++)
        {
            Renderer render = cacheRenders[i];
            Bounds renderBounds = render.bounds;

            totalBounds.Encapsulate(renderBounds);
        }

        AABB aabb = FindAABBInScreen(totalBounds);
        return aabb;
    }

    private AABB FindAABBInScreen(Bounds bounds)
    {
        AABB returnedAABB = new AABB();
        Vector2 p;
        float minX=Screen.width;
        float maxX=0;
        float minY=Screen.height;
        float maxY=0;

        for (int i = 0; i != 8; i++)
        {
            Vector3 boundCoord = FindBoundCoord(i, bounds);
            p = CameraHelper.GetWorldToScreenPoint(boundCoord);
            minX = Mathf.Min(p.x, minX);
            maxX = Mathf.Max(p.x, maxX);
            minY = Mathf.Min(p.y, minY);
            maxY = Mathf.Max(p.y, maxY);
        }

        // Stored as center and half-size, so corners projected to x 100..700 give position.x 400
        // and extends.x 300.
        returnedAABB.extends = new Vector2((maxX -minX)*0.5f, (maxY - minY) * 0.5f); 
        returnedAABB.position = new Vector2((maxX+minX)*0.5f,(maxY+minY)*0.5f);

        return returnedAABB;
    }

    /// <summary>
    /// The index picks a sign for each axis: 0 is all positive and 7 all negative, 4 flips x, 2
    /// flips y and 1 flips z. Any other index returns zero.
    /// </summary>
    private Vector3 FindBoundCoord(int i, Bounds bounds)
    {
        Vector3 center = bounds.center;
        Vector3 extends = bounds.extents;
        switch (i)
        {
            case 0:
                return center + new Vector3(extends.x, extends.y, extends.z);
            case 1:
                return center + new Vector3(extends.x, extends.y, -extends.z);
            case 2:
                return center + new Vector3(extends.x, -extends.y, extends.z);
            case 3:
                return center + new Vector3(extends.x, -extends.y, -extends.z);
            case 4:
                return center + new Vector3(-extends.x, extends.y, extends.z);
            case 5:
                return center + new Vector3(-extends.x, extends.y, -extends.z);
            case 6:
                return center + new Vector3(-extends.x, -extends.y, extends.z);
            case 7:
                return center + new Vector3(-extends.x, -extends.y, -extends.z);
        }
        return Vector3.zero;
    }
}


/// <summary>
/// A screen-space rectangle stored as center and half-size, with min and max derived from them.
/// </summary>
public struct AABB
{
    public Vector2 position;
    public Vector2 extends;

    public Vector2 min
    {
        get { return position - extends; }
    }

    public Vector2 max
    {
        get { return position + extends; }
    }
}
