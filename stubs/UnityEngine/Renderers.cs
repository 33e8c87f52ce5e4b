// Stand-in for Unity's renderers, particles and cameras (UnityEngine): plain components that keep what is set on them.
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get { return shared = shared ?? new Material { name = "Default-Material" }; } set { shared = value; } }
		public Material material { get { return sharedMaterial; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(sprite.rect.width / sprite.pixelsPerUnit * Mathf.Abs(s.x), sprite.rect.height / sprite.pixelsPerUnit * Mathf.Abs(s.y), 0));
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public Color startColor { get; set; } = Color.white;
		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; if (withChildren) foreach (ParticleSystem p in Children()) p.isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; if (withChildren) foreach (ParticleSystem p in Children()) p.isPlaying = false; }
		ParticleSystem[] Children() { return GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this).ToArray(); }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy) { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				var cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
				cam.transform.position = new Vector3(0, 0, -10);
				return cam;
			}
		}
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		public RenderTexture targetTexture { get; set; }
		public void Render() { }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}
}
