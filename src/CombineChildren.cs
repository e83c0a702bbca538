/*
 * On start, gathers every MeshFilter on this object and its children, groups the submeshes of
 * enabled renderers by shared material, disables those renderers and builds one combined mesh per
 * material with MeshCombineUtility.Combine. With exactly one material, the result goes on this
 * object's own filter and renderer; otherwise each material gets its own child object.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu ("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	
	public bool generateTriangleStrips = true;
	
	void Start () {
		
		Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
		// Multiplying this by each filter's localToWorldMatrix maps child vertices into this
		// object's local space: a child at world (5,0,0) under this object at (2,0,0), unrotated
		// and unscaled, lands at local (3,0,0).
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		Hashtable materialToMesh = new Hashtable();

		for (int i=0;i<filters.Length;i++)
		{
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			if (curRenderer!=null && curRenderer.enabled && instance.mesh!=null) {
				instance.transform = myTransform * filter.transform.localToWorldMatrix;

				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++) {
					// Clamping sends extra materials to the last submesh, so three materials on a
					// two-submesh mesh give indices 0, 1, 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
	
					// Hashtable gives null for a material not seen yet, which is how the first use
					// of each material starts a new list.
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects != null)
					{
						objects.Add(instance);
					}
					else
					{
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[m], objects);
					}					
				}

				// Disabled so the source meshes are not drawn next to the combined one.
				curRenderer.enabled = false;
			}
		}

		foreach (DictionaryEntry de in materialToMesh)
		{
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

			if (materialToMesh.Count == 1)
			{
				if (GetComponent(typeof(MeshFilter)) == null)
				gameObject.AddComponent(typeof(MeshFilter));
				if (!GetComponent("MeshRenderer"))
				gameObject.AddComponent("MeshRenderer");
	
				MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				renderer.material = (Material)de.Key;
				renderer.enabled = true;
			}
			else
			{
				GameObject go = new GameObject ("Combined mesh");
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)de.Key;
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}
		}
	}
}
