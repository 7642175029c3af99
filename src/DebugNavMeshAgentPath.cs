/*
 * While playing, draws the agent's current path corners as a yellow line whenever gizmos are
 * drawn. It fetches the NavMeshAgent lazily, and reuses an existing LineRenderer or adds one.
 */
using UnityEngine;

public class DebugNavMeshAgentPath : MonoBehaviour
{
    private LineRenderer line;
    private NavMeshAgent agent;

    private void OnDrawGizmos()
    {
        if(!Application.isPlaying)
        {
            return;
        }

        if(agent == null)
        {
            agent = GetComponent<NavMeshAgent>();
        }

        if(agent == null  || agent.path == null)
        {
            return;
        }

        if(line == null)
        {
            line = GetComponent<LineRenderer>();
        }

        if (line == null)
        {
            line = gameObject.AddComponent<LineRenderer>();
            line.material = new Material(Shader.Find("Sprites/Default"))
            {
                color = Color.yellow
            };

            line.SetWidth(0.5f, 0.5f);
            line.SetColors(Color.yellow, Color.yellow);
        }

        NavMeshPath path = agent.path;
        // The vertex count follows the corner count, so the line grows or shrinks with the path on
        // each redraw.
        line.SetVertexCount(path.corners.Length);

        for(int i = 0; i < path.corners.Length; i++)
        {
            line.SetPosition(i, path.corners[i]);
        }
    }
}
