/*
 * Steps the material's main texture through frames at framesPerSecond; at 10 fps with 4 frames,
 * 1.25 s gives index 12, which wraps to 0.
 */
using UnityEngine;

[System.Serializable]
public class textureAnimator : MonoBehaviour
{
	public Texture2D[] frames;
	public float framesPerSecond = 10.0f;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		int index = (int) (Time.time * framesPerSecond);
		index = index % frames.Length;
		renderer.material.mainTexture = frames[index];
	}
}
