using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/*
 * A GizmosHelper will allow you to draw Gizmos from any script
 * Exemple , from any script, use:
 * GizmosHelper.Instance.DrawPersistentSphere(transform.position,50f,Color.white);
 * GizmosHelper.Instance.DrawPersistentLine(transform.position,Vector3.forward,10f,Color.grey);
 * GizmosHelper.Instance.DrawPersistentLine(transform.position,Vector3.left,10f,Color.red);
 * GizmosHelper.Instance.DrawPersistentLine(transform.position,Vector3.up,10f,Color.blue);
 */

public class GizmosHelper : UnitySingleton<GizmosHelper>
{
    /// <summary>
    /// Structure storing position and infos needed to represent a persistent Sphere
    /// </summary>
    [Serializable]
    public struct GizmoSphere
    {
        public Vector3 center;
        public float radius;
        public Color color;

        public GizmoSphere(Vector3 center, float radius, Color color)
        {
            this.center = center;
            this.radius = radius;
            this.color = color;
        }
    }

    /// <summary>
    /// Structure storing position and infos needed to represent a persistent Line
    /// </summary>
    [Serializable]
    public struct GizmoLine
    {
        public Vector3 start;
        public Vector3 end;
        public Color color;

        public GizmoLine(Vector3 start, Vector3 end, Color color)
        {
            this.start = start;
            this.end = end;
            this.color = color;
        }

        /// <summary>
        /// Direction is not normalised, so its length scales the drawn line.
        /// </summary>
        public GizmoLine(Vector3 start, Vector3 direction, float distance, Color color)
        {
            this.start = start;
            this.end = start + direction * distance;
            this.color = color;
        }
    }

    /// <summary>
    /// Shapes accumulate until ClearGizmos and are redrawn every gizmo pass.
    /// </summary>
    private List<GizmoSphere> _gsList = new List<GizmoSphere>();
    private List<GizmoLine> _glList = new List<GizmoLine>();

    /// <summary>
    /// Draws the persistent line.
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="end">End.</param>
    public void DrawPersistentLine(Vector3 start, Vector3 end, Color color)
    {
        _glList.Add(new GizmoLine(start, end, color));
    }

    /// <summary>
    /// Draws the persistent line.
    /// </summary>
    /// <param name="start">Start.</param>
    public void DrawPersistentLine(Vector3 start, Vector3 direction, float distance, Color color)
    {
        _glList.Add(new GizmoLine(start, direction, distance, color));
    }

    /// <summary>
    /// Draws the persistent sphere.
    /// </summary>
    /// <param name="center">Center.</param>
    /// <param name="radius">Radius.</param>
    public void DrawPersistentSphere(Vector3 center, float radius, Color color)
    {
        _gsList.Add(new GizmoSphere(center, radius, color));
    }

    /// <summary>
    /// Draws the persistant capsule.
    /// </summary>
    /// <param name="btmSphere">Bottom sphere center.</param>
    /// <param name="topSphere">Top sphere center.</param>
    /// <param name="radius">Radius.</param>
    /// <param name="color">Color.</param>
    public void DrawPersistantCapsule(Vector3 btmSphere,Vector3 topSphere, float radius, Color color)
    {
        // A capsule is drawn as its two end spheres only, with no connecting lines.
        _gsList.Add(new GizmoSphere(btmSphere, radius, color));
        _gsList.Add(new GizmoSphere(topSphere, radius, color));
    }
    /// <summary>
    /// Draws the persistant capsule.
    /// </summary>
    /// <param name="position">Position.</param>
    /// <param name="charController">Char controller.</param>
    /// <param name="color">Color.</param>
    public void DrawPersistantCapsule(Vector3 position, CharacterController charController, Color color)
    {
        // Bottom sphere centre: the controller centre lowered by half the height plus one radius.
        // Example: height 2, radius 0.5 puts it 0.5 below the centre.
        Vector3 pos = position + charController.center + Vector3.up * (-charController.height * 0.5F + charController.radius);
        // Top sphere centre sits height - 2*radius above the bottom one; with height 2 and radius
        // 0.5 that is 1.0.
        Vector3 end = pos + Vector3.up * (charController.height - charController.radius * 2);
        _gsList.Add(new GizmoSphere(pos, charController.radius, color));
        _gsList.Add(new GizmoSphere(end, charController.radius, color));
    }
    /// <summary>
    /// Unity's OnDrawGizmos.
    /// </summary>
    private void OnDrawGizmos()
    {
        foreach (GizmoSphere s in _gsList)
        {
            Gizmos.color = s.color;
            Gizmos.DrawWireSphere(s.center, s.radius);
        }

        foreach(GizmoLine l in _glList)
        {
            Gizmos.color = l.color;
            Gizmos.DrawLine(l.start, l.end);
        }
    }

    /// <summary>
    /// Clears the gizmos.
    /// </summary>
    [ContextMenu("Clear Sphere Gizmos")]
    public void ClearGizmos()
    {
        // Recreates a list if it is null, so later Draw calls always have a list to add to.
        if (_gsList != null)
        {
            _gsList.Clear();
        }
        else
            _gsList = new List<GizmoSphere>();

        if (_glList != null)
        {
            _glList.Clear();
        }
        else
            _glList = new List<GizmoLine>();
    }
}
