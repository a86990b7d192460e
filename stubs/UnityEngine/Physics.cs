// Stand-in for the Unity engine: box colliders and rays cast from an orthographic camera, enough for
// a touch on the screen to find the collider under it. Rays run along +z.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin;

		public Vector3 GetPoint(float distance)
		{
			return origin + new Vector3(0f, 0f, distance);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class LayerMask
	{
		// Built-in and project layers by index; the host adds the project's own.
		public static readonly List<string> Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string name)
		{
			return Layers.IndexOf(name);
		}
	}

	public static class Physics
	{
		// The nearest active box on a masked layer whose x/y extent holds the ray, within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider))) {
				Vector3 p = box.transform.position;
				Vector3 half = new Vector3(box.size.x * box.transform.localScale.x / 2f, box.size.y * box.transform.localScale.y / 2f, 0f);
				float distance = p.z - ray.origin.z;
				if (((1 << box.gameObject.layer) & layerMask) != 0 && distance >= 0f && distance <= nearest
					&& System.Math.Abs(ray.origin.x - p.x) <= half.x && System.Math.Abs(ray.origin.y - p.y) <= half.y) {
					nearest = distance;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}
}
