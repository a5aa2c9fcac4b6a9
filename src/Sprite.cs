/*
 * Builds a 20-by-20 quad centred on the object. It adds a MeshFilter and a MeshRenderer if they
 * are missing, uses a Material loaded from Resources by textureName, and sets UVs that span the
 * whole texture.
 */
using UnityEngine;

public class Sprite : MonoBehaviour {
	public Vector2 spriteLowerLeft;
	public Vector2 spriteSize;
	public string textureName;

	void Start () {
		MeshFilter filter = (MeshFilter)gameObject.GetComponent("MeshFilter");
		if(filter == null)						filter = (MeshFilter)gameObject.AddComponent("MeshFilter");
		
		MeshRenderer meshRenderer = (MeshRenderer)gameObject.GetComponent("MeshRenderer");
		if(meshRenderer == null)				meshRenderer = (MeshRenderer)gameObject.AddComponent("MeshRenderer");
		
		// 텍스처 로딩
		meshRenderer.sharedMaterial = Resources.Load(textureName) as Material;
		
		// 메쉬를 생성하고 4개의 변과 x,y 좌표, 삼각형 생성. x,y 는 <시계방향>
		Mesh mesh = new Mesh();
	 	// Vertex order is lower-left, upper-left, lower-right, upper-right, and the uv entries
	 	// match them by index.
	 	mesh.vertices = new Vector3[] { new Vector3(-10, -10), new Vector3(-10, 10), new Vector3(10, -10), new Vector3(10, 10) };
	 	mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(1, 1) };
        // Triangles 0-1-3 and 0-3-2 split the quad along its lower-left to upper-right diagonal.
        mesh.triangles = new int[] { 0, 1, 3, 0, 3, 2 };
		// Bounds are recomputed after the vertices are set, so culling uses the new quad.
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
	 	filter.mesh = mesh;
	}
}
