// Stand-in for Unity's components and assets (audio, renderers, materials, meshes, particles,
// colliders): Unity can't be had here; nothing is drawn or heard, the state is kept.
namespace UnityEngine
{
	public class AudioClip : Object { }
	public class Texture2D : Object { }
	public class Shader : Object { }
	public class PhysicMaterial : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		public float volume = 1f;
		public bool isPlaying;
		/// <summary>The last clip PlayOneShot played, and how many it played.</summary>
		public AudioClip lastOneShot;
		public int oneShots;

		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; ++oneShots; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		// Each renderer has its own material, as Unity's renderer.material makes one.
		public Material material
		{
			get { if (_material == null) _material = new Material(); return _material; }
			set { _material = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];

		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Whether a point lies inside in x and y, the collider scaled with its object.
		internal bool Holds(Vector3 point)
		{
			Vector3 s = transform.lossyScale;
			Vector3 mid = transform.position + Vector3.Scale(s, center);
			return System.Math.Abs(point.x - mid.x) <= System.Math.Abs(size.x * s.x) / 2f && System.Math.Abs(point.y - mid.y) <= System.Math.Abs(size.y * s.y) / 2f && s.x != 0 && s.y != 0;
		}
	}
}
