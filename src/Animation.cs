/*
 * Plays a horizontal strip of frames on the quad that Sprite2D builds. A coroutine started in
 * Start wakes every 1/fps seconds and rewrites _mesh.uv, stepping each frame one spriteSize.x to
 * the right of spriteLowerLeft.
 */
using UnityEngine;
using System.Collections;

public class Animation : Sprite2D {
	public bool isLoop = false;
	public float fps = 24;
	public int repeatCount = 1;
	private int _currentIndex;
	
	void Start () {
		_currentIndex = 0;
		StartCoroutine(DoAnimate());
	}
	
	IEnumerator DoAnimate()
	{
		while(true)
		{
			yield return new WaitForSeconds(1/fps);
		
			Vector2 newLowerLeft = spriteLowerLeft + new Vector2(spriteSize.x, 0) * _currentIndex;
			
			_mesh.uv = new Vector2[] { 
				new Vector2(1 / texWidth * (newLowerLeft.x), 1 - 1 / texHeight * (newLowerLeft.y)),
				new Vector2(1 / texWidth * (newLowerLeft.x), 1 - 1 / texHeight * (newLowerLeft.y - spriteSize.y)),
				new Vector2(1 / texWidth * (newLowerLeft.x + spriteSize.x), 1 - 1 / texHeight * (newLowerLeft.y)),
				new Vector2(1 / texWidth * (newLowerLeft.x + spriteSize.x), 1 - 1 / texHeight * (newLowerLeft.y - spriteSize.y)),
			};
			
			// Frames 0 through repeatCount are shown, so repeatCount 1 gives two frames; after the
			// last one the index returns to 0, and the loop ends unless isLoop is set.
			if(_currentIndex >= repeatCount)
			{
				_currentIndex = 0;
				if(!isLoop)
					break;
			}
			else
			{
				_currentIndex++;
			}
		}
	}
}
