/*
 * Sizes the GUITexture's pixel inset to thesize of the screen and offsets it by half that size;
 * 1000x600 gives 180x108 at (90, 54).
 */
using UnityEngine;

public class adjustScaleGui : MonoBehaviour {
	public GUITexture t;
	public float thesize = 0.18f ; 
	
	void Awake()
	{
		float w = thesize*Screen.width;
		float h = thesize*Screen.height;
		Rect inset = t.pixelInset;
		inset.width = w;
		inset.height = h;
		
		inset.x = w/2;
		inset.y = h/2;
		t.pixelInset = inset;
	}
	
	
}
