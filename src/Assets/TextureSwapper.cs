/*
 * Replaces its material's main texture with the pool entry at the given index.
 */
using UnityEngine;

public class TextureSwapper : MonoBehaviour {

	public Texture[] texturePool;
	
	public void SetTexture(int _id)
	{
		
		GetComponent<Renderer>().material.SetTexture("_MainTex",texturePool[_id]);
		
	}
}
