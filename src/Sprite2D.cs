/*
 * Builds at Awake a quad sized in screen pixels for an orthographic camera, showing only the
 * texture rectangle given by spriteLowerLeft and spriteSize. The mesh, texWidth and texHeight are
 * kept, so subclasses such as Animation can rewrite the UVs later. OnDrawGizmos outlines the mesh
 * bounds.
 */
using UnityEngine;

public enum SpriteOrientation
{
	LowerLeft,
	MiddleCenter
}

/// <summary>
/// Awake also runs in the editor, so the quad and its gizmo appear without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class Sprite2D : MonoBehaviour {
	public Camera sourceCamera;
	public Vector2 spriteSize;
	public Vector2 spriteLowerLeft;
	/// <summary>
	/// Pixel count that the camera's full orthographic height is mapped onto when pixel sizes are
	/// converted to world units.
	/// </summary>
	public float defCameraPixels = 768;
	public string textureName;
	public SpriteOrientation spriteOrientation = SpriteOrientation.MiddleCenter;
	
	protected Mesh _mesh;
	protected MeshRenderer _meshRenderer;
	/// <summary>
	/// Texture size in pixels, used here and in Animation to turn pixel coordinates into UVs from 0
	/// to 1.
	/// </summary>
	protected float texWidth;
	protected float texHeight;
	float worldUnitsPerPixel = 0;
	
	void Awake () {
		if(sourceCamera == null)
		{
			sourceCamera = Camera.mainCamera;	// 최적화를 위해 캐싱
		}
		
		MeshFilter filter = gameObject.GetComponent<MeshFilter>();
		if(filter == null)						filter = gameObject.AddComponent<MeshFilter>();
		
		_meshRenderer = gameObject.GetComponent<MeshRenderer>();
		if(_meshRenderer == null)				_meshRenderer = gameObject.AddComponent<MeshRenderer>();
		
		// 텍스처 로딩
		_meshRenderer.material = new Material(Shader.Find("Unlit/Transparent"));
		// The width and height read below come from this texture, so textureName must name a
		// texture under Resources/Textures.
		_meshRenderer.sharedMaterial.mainTexture = (Texture2D)Resources.Load("Textures/" + textureName);
		
		// 텍스처 내의 이미지를 분할하기 위해 UV를 다양하게 설정. 텍스쳐 width 로 나눠서 소수로 만듦
		texWidth = _meshRenderer.sharedMaterial.mainTexture.width;
		texHeight = _meshRenderer.sharedMaterial.mainTexture.height;
		
		//원하는 해상도에서 1픽셀의 세계 사이즈를 계산
		worldUnitsPerPixel = (sourceCamera.orthographicSize*2) / defCameraPixels;
		
		// 메쉬를 생성하고 4개의 변과 x,y 좌표, 삼각형 생성. x,y 는 <시계방향>
		Mesh mesh = new Mesh();
		
		// Example: orthographicSize 5 and defCameraPixels 768 give 10 / 768, about 0.013 units per
		// pixel, so a 64-pixel sprite spans about 0.83 units.
		if(spriteOrientation == SpriteOrientation.MiddleCenter)
		{
		 	mesh.vertices = new Vector3[] { 
		 		new Vector3(-spriteSize.x, -spriteSize.y) * 0.5f * worldUnitsPerPixel,
		 		new Vector3(-spriteSize.x, spriteSize.y) * 0.5f * worldUnitsPerPixel,
		 		new Vector3(spriteSize.x, -spriteSize.y) * 0.5f * worldUnitsPerPixel,
		 		new Vector3(spriteSize.x, spriteSize.y) * 0.5f * worldUnitsPerPixel
		 		};
		}
		else if(spriteOrientation == SpriteOrientation.LowerLeft)
		{
		 	// This quad spans x from 0 to width and y from minus height to 0, so the object's
		 	// position is its upper-left corner.
		 	mesh.vertices = new Vector3[] { 
		 		new Vector3(0, -spriteSize.y) * worldUnitsPerPixel,
		 		new Vector3(0, 0) * worldUnitsPerPixel,
		 		new Vector3(spriteSize.x, -spriteSize.y) * worldUnitsPerPixel,
		 		new Vector3(spriteSize.x, 0) * worldUnitsPerPixel
		 		};
		}

        // The UVs divide pixel positions by the texture size and flip v, so spriteLowerLeft.y
        // counts down from the texture's top. Example: a 256-pixel-high texture with y 64 and
        // height 64 gives v from 0.75 to 1.
        mesh.triangles = new int[] { 0, 1, 3, 0, 3, 2 };
        
        // should be in (0, 1) range
	 	mesh.uv = new Vector2[] { new Vector2(1 / texWidth * (spriteLowerLeft.x), 1 - 1 / texHeight * (spriteLowerLeft.y)),
	 		new Vector2(1 / texWidth * (spriteLowerLeft.x), 1 - 1 / texHeight * (spriteLowerLeft.y - spriteSize.y)),
	 		new Vector2(1 / texWidth * (spriteLowerLeft.x + spriteSize.x), 1 - 1 / texHeight * (spriteLowerLeft.y)),
	 		new Vector2(1 / texWidth * (spriteLowerLeft.x + spriteSize.x), 1 - 1 / texHeight * (spriteLowerLeft.y - spriteSize.y)) };

		mesh.Optimize();
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
	 	filter.sharedMesh = mesh;
	 	
	 	_mesh = mesh;
	}
	
	void OnDrawGizmos()
	{
		if(_mesh != null)
		{
			// Bounds are in local space and only the position is added, so the box ignores the
			// object's rotation and scale.
			Gizmos.color = new Color(0, 0, 1, 0.3f);
			Bounds bounds = _mesh.bounds;		//mesh에 대한 바운딩 박스 정보를 알고 있지만,
			Gizmos.DrawCube(transform.position + bounds.center, bounds.size);		//유니티에서 거리계산을 하기위해 꼭지점은 0, 0을 현 좌표로 이동시켜준다.
		}
	}
}
