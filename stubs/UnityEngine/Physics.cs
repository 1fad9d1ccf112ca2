// A stand-in for the Unity engine, not the engine: colliders as plain boxes along the world axes,
// rays against them, trigger overlaps, layers and a plain perspective camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box of size times the object's scale, centred on its position and never turned.</summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        float[] HalfSize() => new[] { Math.Abs(size.x * transform.localScale.x) / 2, Math.Abs(size.y * transform.localScale.y) / 2, Math.Abs(size.z * transform.localScale.z) / 2 };
        static float[] Axes(Vector3 v) => new[] { v.x, v.y, v.z };

        internal bool Hit(Ray ray, float maxDistance, out float distance)
        {
            float[] half = HalfSize(), from = Axes(ray.origin - transform.position), along = Axes(ray.direction);
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(along[i]) < 1e-9f)
                {
                    if (Math.Abs(from[i]) > half[i]) far = -1;
                    continue;
                }
                float t1 = (-half[i] - from[i]) / along[i], t2 = (half[i] - from[i]) / along[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            // As in the engine, a ray that starts inside a collider does not hit it.
            return near > 0 && near <= far;
        }

        internal bool Overlaps(Collider other)
        {
            float[] half = HalfSize(), otherHalf = other.HalfSize(), apart = Axes(transform.position - other.transform.position);
            return Enumerable.Range(0, 3).All(i => Math.Abs(apart[i]) < half[i] + otherHalf[i]);
        }
    }

    public class Rigidbody : Component
    {
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public static class LayerMask
    {
        // The engine's built-in layers, and the project's user layer 8.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Shootable" };

        public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }

    public static class Physics
    {
        static readonly int DefaultRaycastLayers = ~LayerMask.GetMask("Ignore Raycast");
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = RaycastAll(ray, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers);

        /// <summary>The hits come in the order that the colliders were made, not by distance.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var collider in Colliders())
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && collider.Hit(ray, maxDistance, out float distance))
                    hits.Add(new RaycastHit { collider = collider, distance = distance, point = ray.origin + ray.direction * distance });
            return hits.ToArray();
        }

        static List<Collider> Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToList();

        /// <summary>One physics step: OnTriggerEnter and OnTriggerExit to both sides of each trigger overlap that starts or ends.</summary>
        internal static void Step()
        {
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var trigger in colliders.Where(c => c.isTrigger))
                foreach (var other in colliders)
                    if (other != trigger && trigger.Overlaps(other)) now.Add((trigger, other));
            foreach (var pair in now.Except(touching)) Tell(pair, "OnTriggerEnter");
            foreach (var pair in touching.Except(now)) Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider trigger, Collider other) pair, string message)
        {
            Engine.Send(pair.trigger.gameObject, message, pair.other);
            Engine.Send(pair.other.gameObject, message, pair.trigger);
        }

        internal static void Reset() => touching.Clear();
    }

    /// <summary>A perspective camera at its transform, looking along its forward, fieldOfView degrees high.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            Vector3 direction = transform.rotation * new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * tan, 1);
            direction.Normalize();
            return new Ray(transform.position, direction);
        }
    }
}
