// Stand-in for Unity's built-in components and assets (Camera, Physics with BoxCollider and
// Rigidbody, Collision, AudioSource, AudioClip, Sprite, SpriteRenderer, Animator). There is no
// physics simulation and no rendering: the components keep their state for the scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A perspective camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Objects())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null)
                        return go.GetComponent<Camera>();
                return null;
            }
        }

        Vector3 Through(Vector3 screen)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            float x = (screen.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
            return new Vector3(x, (screen.y / Screen.height * 2 - 1) * tan, 1);
        }

        public Ray ScreenPointToRay(Vector3 screen) => new Ray(transform.position, Through(screen).normalized);

        /// <summary>The point at screen.z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen) => transform.position + Through(screen) * screen.z;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    /// <summary>An axis-aligned box around the object's position.</summary>
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    /// <summary>Keeps useGravity and the force added; the host reports collisions.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 force;

        public void AddForce(float x, float y, float z) => force = force + new Vector3(x, y, z);
    }

    public class Collision
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
    }

    public static class Physics
    {
        internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
                ignored.Add((layer1, layer2));
            else
                ignored.Remove((layer1, layer2));
        }

        /// <summary>The nearest box collider of an active object in the mask's layers along the ray.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool hit = false;
            direction.Normalize();
            foreach (GameObject go in Host.Objects())
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || (layerMask & (1 << go.layer)) == 0)
                    continue;
                Vector3 c = go.transform.position + box.center;
                float near = 0, far = best;
                bool inside = Slab(origin.x, direction.x, c.x, box.size.x, ref near, ref far)
                    && Slab(origin.y, direction.y, c.y, box.size.y, ref near, ref far)
                    && Slab(origin.z, direction.z, c.z, box.size.z, ref near, ref far);
                if (inside && near <= best)
                {
                    best = near;
                    hit = true;
                    hitInfo.point = origin + direction * near;
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float center, float size, ref float near, ref float far)
        {
            float lo = center - size / 2, hi = center + size / 2;
            if (Math.Abs(d) < 1e-6f)
                return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    /// <summary>Placeholder art: a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    /// <summary>Placeholder sound: a name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    /// <summary>Plays its clip until stopped.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
    }
}
