// A plain stand-in for the engine: the components that the scripts use, and plain physics: gravity
// and velocity move each Rigidbody, colliders are boxes of their size, and there is no collision
// response, only OnTriggerEnter when a pair with a trigger in it starts to overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { VelocityChange }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public class ParticleSystem : Component
    {
        public int particleCount;

        public void Emit(int count)
        {
            // Particles here only add to a count that never falls, whereas Unity's particles move
            // and expire, lowering particleCount.
            particleCount += count;
        }
    }

    public class Material
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        Material own;

        // Each renderer makes its own material on first use, so copies of a prefab don't share one.
        public Material material
        {
            get { return own ?? (own = new Material()); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            // The mode is ignored, and the angular velocity never turns the object, unlike in
            // Unity, where it rotates the body.
            angularVelocity += torque;
        }
    }

    public class Collider : Component
    {
        public Vector3 size;
        public bool isTrigger;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();

        public static bool CheckBox(Vector3 center, Vector3 halfExtents)
        {
            return Colliders().Any(c => Overlap(center, halfExtents, c.transform.position, c.size * 0.5f));
        }

        static bool Overlap(Vector3 a, Vector3 aHalf, Vector3 b, Vector3 bHalf)
        {
            return System.Math.Abs(a.x - b.x) < aHalf.x + bHalf.x && System.Math.Abs(a.y - b.y) < aHalf.y + bHalf.y && System.Math.Abs(a.z - b.z) < aHalf.z + bHalf.z;
        }

        static List<Collider> Colliders()
        {
            return Player.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
        }

        internal static void Step()
        {
            foreach (GameObject obj in Player.Objects.Where(o => o.activeInHierarchy).ToList())
            {
                Rigidbody body = obj.GetComponent<Rigidbody>();
                if (body != null)
                {
                    body.velocity += gravity * Time.deltaTime;
                    obj.transform.position += body.velocity * Time.deltaTime;
                }
            }
            List<Collider> all = Colliders();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Unlike in Unity, a pair needs no Rigidbody to raise OnTriggerEnter, and no
                    // OnTriggerExit is ever sent.
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    if (!Overlap(a.transform.position, a.size * 0.5f, b.transform.position, b.size * 0.5f))
                    {
                        Touching.Remove((a, b));
                    }
                    else if (Touching.Add((a, b)))
                    {
                        a.gameObject.Send("OnTriggerEnter", b);
                        b.gameObject.Send("OnTriggerEnter", a);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component
    {
        public Sprite overrideSprite;
    }
}
