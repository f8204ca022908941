// Stand-in for the Unity engine (Camera, Physics, colliders): not Unity's code. The camera is
// orthographic, one world unit a pixel at 768 pixels high, centred on its position, looking along +z.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float UnitsPerPixel { get { return 768f / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray(ScreenToWorldPoint(screen), new Vector3(0, 0, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x - Screen.width / 2f) * UnitsPerPixel, p.y + (screen.y - Screen.height / 2f) * UnitsPerPixel, p.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			return new Vector3((world.x - p.x) / UnitsPerPixel + Screen.width / 2f, (world.y - p.y) / UnitsPerPixel + Screen.height / 2f, world.z - p.z);
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// As Unity fits a new collider to the renderer, it starts at the sprite's size.
		internal override void OnAdded()
		{
			exSprite sprite = GetComponent<exSprite>();
			if (sprite != null) size = new Vector3(sprite.width, sprite.height, 0);
		}
	}

	public static class Physics
	{
		/// <summary>Hits the nearest enabled box collider of an active object along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default(RaycastHit);
			foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
			{
				foreach (BoxCollider box in go.components.OfType<BoxCollider>().Where(b => b.enabled && !b.destroyed))
				{
					Vector3 scale = go.transform.lossyScale, c = go.transform.position + box.center;
					float hx = System.Math.Abs(box.size.x * scale.x) / 2, hy = System.Math.Abs(box.size.y * scale.y) / 2;
					float d = c.z - System.Math.Abs(box.size.z * scale.z) / 2 - ray.origin.z;
					if (System.Math.Abs(ray.origin.x - c.x) > hx || System.Math.Abs(ray.origin.y - c.y) > hy || d < 0 || d > distance) continue;
					if (hit.transform == null || d < hit.distance) hit = new RaycastHit { transform = go.transform, distance = d };
				}
			}
			return hit.transform != null;
		}
	}
}
