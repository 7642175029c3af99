/*
 * Snapshots the skinned renderer's current pose into a new static mesh. The mesh is either kept in
 * bakedMesh or shown on a new child object named "Test" with the same shared materials. With no
 * renderer assigned, both methods do nothing.
 */
using UnityEngine;

public class SkinnedMeshBaker : MonoBehaviour
{
	public SkinnedMeshRenderer skinnedMeshRenderer;
	public Mesh bakedMesh;
	
	public void BakeMesh()
	{
		if (skinnedMeshRenderer == null)
			return;
			
		bakedMesh = new Mesh();
		bakedMesh.name = "bakedMesh";
		skinnedMeshRenderer.BakeMesh(bakedMesh);
	}
	
	public void BakeMeshOnNewGameObject()
	{
		if (skinnedMeshRenderer == null)
			return;
		
		Mesh m = new Mesh();
		m.name = "bakedMesh";
		skinnedMeshRenderer.BakeMesh(m);
		
		GameObject tempGO = new GameObject("Test");
		MeshFilter mF = tempGO.AddComponent<MeshFilter>();
		mF.mesh = m;
		MeshRenderer mR = tempGO.AddComponent<MeshRenderer>();
		mR.sharedMaterials = skinnedMeshRenderer.sharedMaterials;
		tempGO.transform.SetParent(transform);
	}
}
