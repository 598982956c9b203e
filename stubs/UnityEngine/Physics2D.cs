// Stand-in for the Unity engine (stubs/UnityEngine), not Unity's code: box casts against the
// enabled BoxCollider2Ds of active objects, all axis-aligned.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Vector2 point;
        public Vector2 normal;
        public float fraction;
        public float distance;
        public Collider2D collider;

        public Transform transform => collider == null ? null : collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The default mask of ~0 takes every layer, including the Ignore Raycast layer, which
        /// Unity's default raycast layers leave out.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~0, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return BoxCastAll(origin, size, angle, direction, distance, layerMask, minDepth, maxDepth).FirstOrDefault();
        }

        /// <summary>
        /// Sweeps the box from origin along direction for distance; a zero distance tests overlap
        /// only. Hits come nearest first; a collider the box starts inside is hit at fraction 0.
        /// </summary>
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~0, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            // The angle argument is never read here, so the box is never rotated, whereas Unity
            // turns the cast box by it.
            Vector2 dir = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D box in World.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList())
            {
                Vector3 scale = box.transform.lossyScale;
                Vector3 position = box.transform.position;
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0 || position.z < minDepth || position.z > maxDepth)
                {
                    continue;
                }
                Vector2 center = (Vector2)position + new Vector2(box.offset.x * scale.x, box.offset.y * scale.y);
                Vector2 half = new Vector2(Mathf.Abs(box.size.x * scale.x), Mathf.Abs(box.size.y * scale.y)) / 2f;
                Vector2 reach = half + size / 2f;
                Vector2 min = center - reach;
                Vector2 max = center + reach;
                if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y)
                {
                    hits.Add(new RaycastHit2D { point = origin, normal = -dir, fraction = 0f, collider = box });
                    continue;
                }
                if (distance <= 0f || dir == Vector2.zero)
                {
                    continue;
                }
                float enter = float.NegativeInfinity;
                float exit = float.PositiveInfinity;
                bool enterOnX = false;
                if (!Slab(origin.x, dir.x, min.x, max.x, ref enter, ref exit, ref enterOnX, true)
                    || !Slab(origin.y, dir.y, min.y, max.y, ref enter, ref exit, ref enterOnX, false)
                    || enter > exit || enter < 0f || enter > distance)
                {
                    continue;
                }
                Vector2 at = origin + dir * enter;
                RaycastHit2D hit = new RaycastHit2D { fraction = float.IsInfinity(distance) ? 0f : enter / distance, distance = enter, collider = box };
                if (enterOnX)
                {
                    hit.normal = new Vector2(dir.x > 0 ? -1 : 1, 0);
                    hit.point = new Vector2(at.x - hit.normal.x * size.x / 2f, Mathf.Clamp(at.y, center.y - half.y, center.y + half.y));
                }
                else
                {
                    hit.normal = new Vector2(0, dir.y > 0 ? -1 : 1);
                    hit.point = new Vector2(Mathf.Clamp(at.x, center.x - half.x, center.x + half.x), at.y - hit.normal.y * size.y / 2f);
                }
                hits.Add(hit);
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        private static bool Slab(float start, float step, float min, float max, ref float enter, ref float exit, ref bool enterOnX, bool isX)
        {
            if (step == 0f)
            {
                return start > min && start < max;
            }
            float t1 = (min - start) / step;
            float t2 = (max - start) / step;
            float near = Mathf.Min(t1, t2);
            if (near > enter)
            {
                enter = near;
                enterOnX = isX;
            }
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return true;
        }
    }
}
