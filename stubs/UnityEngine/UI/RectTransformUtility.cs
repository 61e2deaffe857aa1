// Stand-in for Unity's RectTransformUtility: a screen point cast along +z (overlay canvas) onto a RectTransform's plane.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // As Unity does with no camera: a ray from (x, y, -100) along +z meets the plane through the rect's
        // position facing its back; false when the plane is edge-on or behind the ray. The camera is not used.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            var origin = new Vector3(screenPoint.x, screenPoint.y, -100f);
            var direction = Vector3.forward;
            var normal = rect.rotation * -Vector3.forward;
            float facing = Vector3.Dot(direction, normal);
            if (System.Math.Abs(facing) < 1e-6f) return false;
            float distance = Vector3.Dot(rect.position - origin, normal) / facing;
            if (distance <= 0f) return false;
            worldPoint = origin + direction * distance;
            return true;
        }
    }
}
