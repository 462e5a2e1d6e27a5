// Stand-in for the Unity engine: vectors, the state that a screen would show without drawing it,
// touch input, an orthographic camera and picking. Only the members that the scripts and the host
// call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        // Returns the target itself once it is within reach.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    // A box of the given size around its object's position.
    public class Collider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct Touch
    {
        public Vector3 position;
        public int tapCount;
    }

    // The host sets the fingers that are down.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    // In this 2D room a ray looks straight along z from its origin.
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    // An orthographic camera on a fixed screen size, looking along z.
    public class Camera : Behaviour
    {
        public static Camera main;
        public float orthographicSize = 5;
        public int pixelWidth = 1920, pixelHeight = 1080;

        float unit { get { return 2 * orthographicSize / pixelHeight; } }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 c = transform.position;
            return new Ray { origin = new Vector3(c.x + (pos.x - pixelWidth / 2f) * unit, c.y + (pos.y - pixelHeight / 2f) * unit, c.z) };
        }

        public Vector3 WorldToScreenPoint(Vector3 pos)
        {
            Vector3 c = transform.position;
            return new Vector3((pos.x - c.x) / unit + pixelWidth / 2f, (pos.y - c.y) / unit + pixelHeight / 2f, pos.z - c.z);
        }
    }

    public static class Physics
    {
        // The nearest enabled collider of an active, not destroyed object under the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject gameObject in PlayerLoop.objects)
            {
                Collider collider = gameObject.GetComponent<Collider>();
                Vector3 p = gameObject.transform.position;
                if (gameObject && gameObject.activeSelf && collider && collider.enabled
                    && Math.Abs(ray.origin.x - p.x) <= collider.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= collider.size.y / 2
                    && p.z - collider.size.z / 2 < nearest)
                {
                    nearest = p.z - collider.size.z / 2;
                    hitInfo = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, nearest), collider = collider };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
