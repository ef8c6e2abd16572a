// Stand-in for the Unity engine's components (UnityEngine): audio, camera, sprites, animator and
// 2D physics bodies and boxes. Sound is not played: every play is recorded in AudioSource.played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Host side: every clip played, in order.</summary>
        public static readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            played.Add(oneShot);
        }

        public static void PlayClipAtPoint(AudioClip oneShot, Vector3 position)
        {
            played.Add(oneShot);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy);
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>Keeps its parameters; a trigger is a bool that stays set until ResetTrigger.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;

        public void Stop()
        {
            enabled = false;
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float drag;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }

        /// <summary>A 2D body turns only about z, which nothing here turns, so the force acts as given.</summary>
        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(relativeForce, mode);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal abstract Vector2 min { get; }
        internal abstract Vector2 max { get; }

        /// <summary>True when the boxes overlap or meet.</summary>
        public bool IsTouching(Collider2D other) => Overlaps(other, true);

        internal bool Overlaps(Collider2D other, bool meeting)
        {
            float e = meeting ? 1e-3f : 0f;
            return min.x < other.max.x + e && other.min.x < max.x + e && min.y < other.max.y + e && other.min.y < max.y + e;
        }
    }

    /// <summary>A box of size around its object's position plus offset (offset x turns with the object).</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        private Vector2 center => new Vector2(transform.position.x + offset.x * transform.sign, transform.position.y + offset.y);
        internal override Vector2 min => new Vector2(center.x - size.x / 2f, center.y - size.y / 2f);
        internal override Vector2 max => new Vector2(center.x + size.x / 2f, center.y + size.y / 2f);
    }

    public struct RaycastHit2D
    {
    }

    public struct LayerMask
    {
    }
}
