// Stand-in for MeshCombineUtility from the engine's standard assets, written from its caller
// (CombineChildren): merges mesh instances through their matrices into one mesh. Triangle strips
// are not made: the merged mesh holds plain triangles.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	public static Mesh Combine (MeshInstance[] combines, bool generateStrips)
	{
		List<Vector3> vertices = new List<Vector3> (), normals = new List<Vector3> ();
		List<Vector2> uv = new List<Vector2> ();
		List<int> triangles = new List<int> ();
		foreach (MeshInstance instance in combines) {
			int offset = vertices.Count;
			foreach (Vector3 v in instance.mesh.vertices)
				vertices.Add (instance.transform.MultiplyPoint (v));
			foreach (Vector3 n in instance.mesh.normals)
				normals.Add (instance.transform.MultiplyVector (n).normalized);
			uv.AddRange (instance.mesh.uv);
			foreach (int t in instance.mesh.GetTriangles (instance.subMeshIndex))
				triangles.Add (t + offset);
		}
		Mesh mesh = new Mesh { name = "Combined Mesh" };
		mesh.vertices = vertices.ToArray ();
		mesh.normals = normals.ToArray ();
		mesh.uv = uv.ToArray ();
		mesh.triangles = triangles.ToArray ();
		return mesh;
	}
}
