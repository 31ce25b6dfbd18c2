/*
 * On start, sets the x scale to 1.6 divided by the screen's width-to-height ratio and the y scale
 * to 1, and places the object at (0.5, 0.5, 3).
 */
using UnityEngine;

public class adjustGUIscale : MonoBehaviour {
	GUITexture thetexture;
	public float thesize = 0.18f;
	public string anchor = "left";
	
	float scaley;

	// Use this for initialization
	void Start (){
	
		float base_w = 1.6f;

	// The ratio is width over height.
	float curRatio= (float)Screen.width/Screen.height; 
		transform.localScale = Vector3.zero;

		// For example, 1280x800 gives a ratio of 1.6 and an x scale of 1; z stays 0 from the
		// reset.
		float scalex = base_w/curRatio;
		
		transform.localScale = new Vector3(scalex, transform.localScale.y, transform.localScale.z);
		
		
		transform.localScale = new Vector3(transform.localScale.x, 1, transform.localScale.z);
	
		transform.position=new Vector3(.5f,0.5f,3);

		print("current ratio="+curRatio);
	}
	
	
}
