// Stand-in for UnityEngine.RectTransformUtility (Unity engine): screen <-> rectangle-plane points through a camera (none = overlay canvas in pixels).
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Ray ray = cam == null ? new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward) : cam.ScreenPointToRay(screenPoint);
			Vector3 normal = rect.rotation * Vector3.forward;
			float d = Vector3.Dot(ray.direction, normal);
			if (System.MathF.Abs(d) < 1e-6f)
				return false;
			// A plane behind the ray's start still gives true in this stub; Unity's plane raycast
			// returns false for it.
			float t = Vector3.Dot(rect.position - ray.origin, normal) / d;
			localPoint = rect.InverseTransformPoint(ray.origin + ray.direction * t);
			return true;
		}
	}
}
