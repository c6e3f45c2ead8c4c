/*
 * At start, pushes each vertex along its normal by sin(Time.time). Each Update then clears the
 * mesh and rebuilds it from the inspector arrays newVertices, newUV and newTriangles, which
 * overwrites the Start displacement on the first frame.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class Pointer : MonoBehaviour
    {
         public Vector3[] newVertices; 
         public Vector2[] newUV; 
         public int[] newTriangles; 

        // Use this for initialization
        void Start()
        {
            // The mesh property gives this renderer its own mesh instance, so edits do not touch
            // the shared asset.
            Mesh mesh = GetComponent<MeshFilter>().mesh;

            Vector3[] normals = mesh.normals;
            Vector3[] vertices = mesh.vertices;

            for (int i = 0; i < vertices.Length; i++)
            {
                // The normals and vertices arrays are index-aligned, so vertex i moves along
                // normal i.
                vertices[i] += (normals[i] * Mathf.Sin(Time.time));
            }

            mesh.vertices = vertices;
        }

        // Update is called once per frame
        void Update()
        {
            Mesh mesh = GetComponent<MeshFilter>().mesh;
            // Clearing first lets vertex arrays of a different length be assigned.
            mesh.Clear();
            mesh.vertices = newVertices;
            mesh.uv = newUV;
            // Triangles are set after vertices so their indices are checked against the new vertex
            // count; newUV needs one entry per vertex.
            mesh.triangles = newTriangles;
        }
    }
}
