using UnityEngine;

[System.Serializable]
public class EnvironmentOvercast
{
	public bool useOvercast;
	public Light directionalLight;
	public Texture2D texture;
	public float scale;
	public Vector3 direction;
}
