using UnityEngine;

/// <summary>
/// Steps through a sheet of uvAnimationTileX by uvAnimationTileY tiles at framesPerSecond. Both
/// tile counts must be non-zero.
/// </summary>
[System.Serializable]
public class moveTrack : MonoBehaviour
{
	public int uvAnimationTileX = 1;
	public int uvAnimationTileY = 2;
	public float framesPerSecond = 5.0f;
	
	public virtual void Update()
	{
		//Calculate index
		int index = (int)(Time.time * framesPerSecond);
		//Repeat when exhausting all frames
		index = index % (uvAnimationTileX * uvAnimationTileY);
		
		//Size of every tile
		Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		
		//split into horizontal and vertical index
		int uIndex = index % uvAnimationTileX;
		// With the defaults 1x2 at 5 fps, at 0.3s the index is 1, so uIndex is 0, vIndex is 1, and
		// offset y is 1 - 0.5 - 0.5 = 0.
		int vIndex = index / uvAnimationTileX;
		
		// build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
		
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}
}
