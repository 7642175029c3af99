/*
 * Animates the main texture offset of this renderer, either by scrolling it vertically or by
 * stepping through the tiles of a grid sprite sheet. OnEnable replaces the shared material with a
 * copy, so the changes stay off the original asset, and only after that does Update animate.
 * Update reads the time field, which EditorUpdate copies from VFXTime.instance.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VFXMaterialAnimatorOld : MonoBehaviour
{
	public enum Type
	{
		Scroll,
		SpriteSheet
	}
	private bool activate=false;
	
	public Type type;
	
	public int loop;
	
	
	//SCROLL
	public float speed = 0.25f;
	
	
	//SPRITE SHEET
	[Range(1, 16)]
	public int uvX = 4;
	
	[Range(1, 16)]
	public int uvY = 2;
	
	public float fps = 24;
	
	public float deltaTime;
	public float time;
	
	void OnEnable ()
	{
		if (GetComponent<Renderer>() == false)
			return;
            
        Material sharedMaterial = GetComponent<Renderer>().sharedMaterial;
        
        Material clone = new Material(sharedMaterial);
        
        clone.name = sharedMaterial.name + "_clone";
        
        GetComponent<Renderer>().sharedMaterial = clone;
        
        activate = true;
	}

	void Update ()
	{
		if (GetComponent<Renderer>() == false)
			return;
		
		if (activate == false)
		  return;
		
		if (type == Type.Scroll)
		{
			Scroll();
		}

		if (type == Type.SpriteSheet)
		{       
            SpriteSheet();
		}
	}

    public void EditorUpdate()
    {
        deltaTime = VFXTime.instance.deltaTime;
        time = VFXTime.instance.time;
    }

	private void Scroll ()
	{
		// Scrolls downward by speed units per second: time 2 with speed 0.25 gives an offset y of
		// -0.5.
		float y = time * -speed;

		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0f, y));
	}
	
	void SpriteSheet ()
	{
        // With uvX 4, uvY 2 and fps 24, time 0.3 gives frame 7 of 8: uIndex 3, vIndex 1 by integer
        // division, and offset (0.75, 0), which is the bottom-right tile.
        int index = (int)(time * fps);
        
        // Repeat when exhausting all frames
        index = index % (uvX * uvY);

        // Size of every tile
        Vector2 size = new Vector2(1.0f / uvX, 1.0f / uvY);

        // split into horizontal and vertical index
        float uIndex = index % uvX;
        float vIndex = index / uvX;

        // build offset
        // v coordinate is the bottom of the image in opengl so we need to invert.
        Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);

        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().sharedMaterial.SetTextureScale("_MainTex", size);
	}
}
