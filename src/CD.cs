/*
 * Every frame, moves the first half of the mesh's vertices upward at 2 units per second,
 * stretching the mesh, after logging the vertex count once at start.
 */
using UnityEngine;

public class CD : MonoBehaviour {
    

    public CD(){

    }

	// Use this for initialization
	void Start () {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        Debug.Log("vertices.Length:    " + vertices.Length);
	}
	
	// Update is called once per frame
	void Update () {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        // Integer division: with an odd vertex count, the middle vertex falls into the half that
        // stays put.
        for (int i = 0; i < vertices.Length / 2; i++) {
            vertices[i] += Vector3.up * Time.deltaTime * 2f;
        }
        mesh.vertices = vertices;
        mesh.RecalculateBounds();
	}
}
