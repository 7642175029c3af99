/*
 * Serialized per-object component holding a material reference, display and foldout flags, mesh
 * and prefab creation flags, a mesh name and an ID.
 */
using UnityEngine;

namespace Melsavan.VertexPainter {
public class ObjectProperties : MonoBehaviour {

	public Material originalMaterial;
	public bool foldout;
	public bool showingVertex;
	public bool showingWireframe = true;
	public bool instance;
	public bool meshCreated;
	public bool prefabCreated;
	public string meshName;
	public int instanceID;

}
}
