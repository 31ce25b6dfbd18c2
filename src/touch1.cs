/*
 * Each frame takes one screen point, either the first began or stationary touch on Android or the
 * held left mouse button elsewhere. It casts a ray from inputCamera through that point and acts on
 * the collider it hits, while ttext shows the result.
 */
using UnityEngine;

public class touch1 : MonoBehaviour 
{
	private	Ray touchRay;
	private RaycastHit touchHit;
	private int guilayer = 5;
	private int layermask;

	private Vector2 touchPosition;
	public GUIText ttext;
	public GameObject ccube;
	public Camera inputCamera;
	private bool tap = false;
	
	private string platform = "";
		public Vector3 touchPos3D;
	void Awake(){
		// Falls back to the main camera when none is assigned.
		if(inputCamera==null)
		{
			inputCamera=Camera.main;
		Debug.Log("No camera defined for " + this + " . Main camera is being used now.");
		}
	}
	void Start()
	{
		// Any platform not listed leaves platform empty, so input comes from the mouse.
		switch(Application.platform)
		{
		case RuntimePlatform.WindowsPlayer:
		platform = "windows";
			break;
		case RuntimePlatform.Android:
		platform = "android";
			break;
		case RuntimePlatform.WindowsEditor:
		platform = "editor";
			break;
		}
		layermask = 1 << guilayer;
		
		}
	
	void Update() 
	{
		// Cleared each frame, so an action runs only while input is held.
		tap=false;
		if(platform == "android")
		{
			if(Input.touchCount>0)
			{
				
				foreach(Touch t in Input.touches)
				{
					if(t.phase == TouchPhase.Began 
					   ||  t.phase == TouchPhase.Stationary)
					{
						touchPosition = t.position;
						ttext.text = "touch pos="+t.position;
						tap=true;
						break;
					}
				}
			}
		}
		else 
		{
			if(Input.GetMouseButton(0))
			{
				touchPosition=Input.mousePosition;
				tap = true;
			}
			
		}
		
		
		if(tap)
		{
			touchRay = inputCamera.ScreenPointToRay(touchPosition);
			if(Physics.Raycast(touchRay,out touchHit))
			{
				
				ttext.text = "Hit collider="+touchHit.collider.name+", tag="+touchHit.collider.tag;
				// Movement is scaled by deltaTime: 60 degrees per second about y, or one unit per
				// second along ccube's local forward.
				if(touchHit.collider.name == "buttonleft")
				{ccube.transform.Rotate(0,60*Time.deltaTime,0);}
				if(touchHit.collider.name == "buttonright")
				{ccube.transform.Translate(Vector3.forward*Time.deltaTime);}
				
			}
			else
			{
				ttext.text = "raycast not hit!!!";
			}
			
		}
	}
}	
