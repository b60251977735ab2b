// Stand-in for Unity's Camera, 3D raycasts against box colliders and 2D trigger shapes. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;
        public float orthographicSize = 5f;

        public static Camera main
        {
            // This stub ignores whether the Camera component is enabled, unlike Unity, which
            // returns the first enabled camera tagged MainCamera.
            get { return Engine.objects.Where(g => g.live && g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * halfWidth, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / (2f * halfWidth) + 0.5f) * Screen.width, ((w.y - p.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            // This stub always points the ray along world +z and ignores the camera's rotation,
            // unlike Unity, whose ray follows the camera's own forward axis.
            return new Ray(ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, 0f)), Vector3.forward);
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // Nearest box along the ray within maxDistance (slab test, boxes not rotated).
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Engine.objects.Where(g => g.live && g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()))
            {
                Vector3 c = box.transform.position + box.center;
                float near = 0f, far = maxDistance;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { c.x - box.size.x / 2, c.y - box.size.y / 2, c.z - box.size.z / 2 }, hi = { c.x + box.size.x / 2, c.y + box.size.y / 2, c.z + box.size.z / 2 };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1f; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A ray that starts inside a box hits it at distance 0 in this stub, unlike Unity,
                // whose raycasts do not detect colliders that contain the ray's origin.
                if (near <= far && near < hit.distance) hit = new RaycastHit { collider = box, distance = near };
            }
            return hit.collider != null;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position + (Vector3)offset, b = o.transform.position + (Vector3)o.offset;
            return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y;
        }
    }

    // A box-shaped 2D trigger; the host gives it a size.
    public class BoxCollider2D : Collider2D { }
}
