// Stand-in for the engine's components and assets (UnityEngine): cameras, colliders, bodies,
// renderers, meshes, sounds, text meshes and GUI skins. Nothing is drawn and no sound is heard:
// what would reach the player is reported through Engine.Report.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A plain orthographic camera: orthographicSize is half the screen's height in units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 10;

		public static Camera main {
			get {
				return Engine.objects.Where (g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		/// <summary>
		/// Treats every camera as orthographic, where Unity also handles perspective cameras
		/// through their field of view.
		/// </summary>
		public Ray ScreenPointToRay (Vector3 p)
		{
			Vector3 origin = transform.position
				+ transform.right * ((p.x - Screen.width / 2f) * UnitsPerPixel)
				+ transform.up * ((p.y - Screen.height / 2f) * UnitsPerPixel);
			return new Ray (origin, transform.forward);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3 (Screen.width / 2f + Vector3.Dot (d, transform.right) / UnitsPerPixel,
				Screen.height / 2f + Vector3.Dot (d, transform.up) / UnitsPerPixel, Vector3.Dot (d, transform.forward));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual Bounds WorldBounds () { return new Bounds { min = transform.position, max = transform.position }; }

		/// <summary>
		/// The base collider is never hit, so ray casts find only BoxCollider; Unity also hits
		/// sphere, capsule and mesh colliders.
		/// </summary>
		internal virtual bool Raycast (Ray ray, out RaycastHit hit) { hit = new RaycastHit (); return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds ()
		{
			return Engine.BoundsOf (transform.localToWorldMatrix, center - size * 0.5f, center + size * 0.5f);
		}

		/// <summary>Slab test in the box's own space, so a turned box is hit where it really is.</summary>
		internal override bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			Matrix4x4 toLocal = transform.worldToLocalMatrix;
			Vector3 o = toLocal.MultiplyPoint (ray.origin), d = toLocal.MultiplyVector (ray.direction);
			float[] lo = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
			float[] hi = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (ds [i]) < 1e-9f) {
					if (os [i] < lo [i] || os [i] > hi [i])
						return false;
					continue;
				}
				float t1 = (lo [i] - os [i]) / ds [i], t2 = (hi [i] - os [i]) / ds [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
				if (near > far)
					return false;
			}
			hit.collider = this;
			hit.distance = Vector3.Distance (ray.origin, transform.localToWorldMatrix.MultiplyPoint (o + d * near));
			return true;
		}

		internal override string Describe () { return "BoxCollider (" + (enabled ? "enabled" : "disabled") + ", size " + size + ")"; }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePosition = 14,
		FreezeAll = 126
	}

	/// <summary>
	/// Carries no simulation, unlike Unity's Rigidbody: no gravity, velocity or pushing apart. Its
	/// constraints are only printed.
	/// </summary>
	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;

		internal override string Describe () { return "Rigidbody (constraints " + constraints + ")"; }
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material (string name) { this.name = name; }

		public Material (Material source) { name = source.name; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];

		public Material sharedMaterial {
			get { return sharedMaterials.FirstOrDefault (); }
			set { sharedMaterials = new[] { value }; }
		}

		/// <summary>As in the engine, reading material gives this renderer its own copy.</summary>
		public Material material {
			get {
				sharedMaterial = new Material (sharedMaterial ?? new Material ("Default"));
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		/// <summary>The world box around the object's mesh, or around a unit cube without one.</summary>
		public Bounds bounds {
			get {
				MeshFilter f = GetComponent<MeshFilter> ();
				Matrix4x4 m = transform.localToWorldMatrix;
				if (f == null || f.mesh == null || f.mesh.vertices.Length == 0)
					return Engine.BoundsOf (m, Vector3.one * -0.5f, Vector3.one * 0.5f);
				Bounds b = Engine.BoundsOf (m, f.mesh.vertices [0], f.mesh.vertices [0]);
				foreach (Vector3 v in f.mesh.vertices) {
					Bounds p = Engine.BoundsOf (m, v, v);
					b.min = new Vector3 (Math.Min (b.min.x, p.min.x), Math.Min (b.min.y, p.min.y), Math.Min (b.min.z, p.min.z));
					b.max = new Vector3 (Math.Max (b.max.x, p.max.x), Math.Max (b.max.y, p.max.y), Math.Max (b.max.z, p.max.z));
				}
				return b;
			}
		}

		internal override string Describe ()
		{
			return GetType ().Name + " (" + (enabled ? "enabled" : "disabled") + ", materials: " + string.Join (", ", sharedMaterials.Select (m => m.name)) + ")";
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		int[][] submeshes = { new int[0] };

		public int subMeshCount { get { return submeshes.Length; } set { Array.Resize (ref submeshes, value); } }

		public int[] triangles {
			get { return submeshes.SelectMany (t => t ?? new int[0]).ToArray (); }
			set { submeshes = new[] { value }; }
		}

		public int[] GetTriangles (int submesh) { return submeshes [submesh] ?? new int[0]; }

		public void SetTriangles (int[] triangles, int submesh) { submeshes [submesh] = triangles; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;

		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }

		internal override string Describe ()
		{
			return mesh == null ? "MeshFilter (no mesh)" : "MeshFilter (" + mesh.vertices.Length + " vertices, " + mesh.triangles.Length / 3 + " triangles)";
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play ()
		{
			Engine.Report ("sound: " + (clip != null ? clip.name : name));
		}

		public void PlayOneShot (AudioClip oneShot)
		{
			Engine.Report ("sound: " + (oneShot != null ? oneShot.name : name));
		}

		internal override string Describe () { return "AudioSource (" + (clip != null ? clip.name : "no clip") + ", volume " + volume.ToString ("0.##") + ")"; }
	}

	public class TextMesh : Component
	{
		public string text = "";

		internal override string Describe () { return "TextMesh (\"" + text + "\")"; }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle ();
		public GUIStyle box = new GUIStyle ();
	}
}
