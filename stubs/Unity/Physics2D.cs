// Stand-in for Unity's 2D physics API (UnityEngine), not a physics engine: no simulation. Bodies keep
// the velocity they are given, overlap queries test positions only, and the host delivers
// collisions and triggers with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;

        /// <summary>A force acts over one fixed step, as Unity's default force mode does.</summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity += force * (Time.fixedDeltaTime / mass);
        }
    }

    public struct ContactPoint2D
    {
        public ContactPoint2D(Vector2 point) { this.point = point; }
        public Vector2 point { get; }
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject, params ContactPoint2D[] contacts)
        {
            this.gameObject = gameObject;
            this.contacts = contacts;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public ContactPoint2D[] contacts { get; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => GameObject.constructing
            ? throw new InvalidOperationException("NameToLayer is not allowed to be called from a MonoBehaviour constructor")
            : EngineHost.layers.IndexOf(layerName);
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Enabled colliders of active scene objects whose position lies within the radius
        /// and whose layer is in the mask.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Scene.Active().Where(go => (layerMask & (1 << go.layer)) != 0 && ((Vector2)go.transform.position - point).magnitude <= radius)
                .SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) ignored.Add((collider1, collider2));
            else ignored.Remove((collider1, collider2));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Contains((collider1, collider2));
    }
}
