// Stand-in for Unity's built-in components (Camera, renderers, audio, Animator) and its 2D physics
// (Rigidbody2D, BoxCollider2D, triggers, Linecast): state only, no drawing or sound. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object
    {
        public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => Floats[name] = value;
        public float GetFloat(string name) => Floats.TryGetValue(name, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        [SerializeField] private Material _material = new Material();
        public Material material => _material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        [SerializeField] private Sprite _sprite;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public float aspect => Host.ScreenWidth / Host.ScreenHeight;

        /// <summary>As an orthographic camera: (0,0) is the bottom left, (1,1) the top right.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            // The z given comes back unchanged and the camera's rotation is ignored; in Unity the
            // z is a distance in front of the camera, taken along its view.
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, v.z);
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; the host's blank clips last one second.</summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        private bool _playing;
        private double _startedAt;

        public bool isPlaying => _playing && (loop || clip == null || Host.Realtime - _startedAt < clip.length);

        public void Play()
        {
            _playing = true;
            _startedAt = Host.Realtime;
        }

        /// <summary>
        /// Pause here does the same as Stop: no play position is kept, so a later Play starts the
        /// clip over, whereas Unity's Pause keeps the position for UnPause.
        /// </summary>
        public void Pause() => _playing = false;
        public void Stop() => _playing = false;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        public readonly List<string> Triggers = new List<string>();

        /// <summary>Trigger name to the method an animation event sends to this object a frame later.</summary>
        [SerializeField] public List<string> Events = new List<string>();

        public void BindEvent(string trigger, string method) => Events.Add(trigger + "=" + method);

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            foreach (string binding in Events.Where(e => e.StartsWith(name + "=")))
            {
                Host.Delayed.Add((Host.Realtime + Host.FrameTime / 2, gameObject, binding.Substring(name.Length + 1)));
            }
        }

        public void SetBool(string name, bool value) => Parameters[name] = value;
        public void SetFloat(string name, float value) => Parameters[name] = value;
        public void SetInteger(string name, int value) => Parameters[name] = value;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Velocity is all the state: Step moves by it with no gravity, drag or collision response,
        /// unlike Unity's dynamic bodies, which fall under gravity by default.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal Rigidbody2D Body => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal (float MinX, float MinY, float MaxX, float MaxY) Bounds
        {
            get
            {
                Vector3 c = transform.position;
                float x = c.x + offset.x, y = c.y + offset.y;
                return (x - size.x / 2, y - size.y / 2, x + size.x / 2, y + size.y / 2);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(int, int)> Contacts = new HashSet<(int, int)>();

        private static List<BoxCollider2D> Boxes()
        {
            return Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled && b.Awoken).ToList();
        }

        private static bool Meet(int a, int b) => Host.LayerCollisions.Count == 0 || Host.LayerCollisions.Contains((a, b)) || Host.LayerCollisions.Contains((b, a));

        /// <summary>Moves bodies by velocity, then sends OnTriggerEnter2D for each pair that starts to overlap.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body.velocity.x != 0 || body.velocity.y != 0) body.transform.position += (Vector3)(body.velocity * dt);
            }

            List<BoxCollider2D> boxes = Boxes();
            var bodies = boxes.ToDictionary(b => b, b => b.Body);
            var now = new HashSet<(int, int)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D a in boxes.Where(b => bodies[b] != null))
            {
                var ba = a.Bounds;
                foreach (BoxCollider2D b in boxes)
                {
                    // Two solid boxes are skipped: this stub neither pushes them apart nor sends
                    // OnCollisionEnter2D, as Unity would.
                    if (a == b || (!a.isTrigger && !b.isTrigger) || bodies[a] == bodies[b]) continue;
                    if (!Meet(a.gameObject.layer, b.gameObject.layer)) continue;
                    var key = a.Id < b.Id ? (a.Id, b.Id) : (b.Id, a.Id);
                    if (now.Contains(key)) continue;
                    var bb = b.Bounds;
                    if (ba.MinX > bb.MaxX || bb.MinX > ba.MaxX || ba.MinY > bb.MaxY || bb.MinY > ba.MaxY) continue;
                    now.Add(key);
                    if (!Contacts.Contains(key)) entered.Add((a, b));
                }
            }
            // Only entering is reported: a pair that stops overlapping just drops out of the set,
            // with no OnTriggerExit2D or OnTriggerStay2D as Unity sends.
            Contacts.Clear();
            Contacts.UnionWith(now);

            // The side without the body hears first, so a creature that dies of the contact has
            // already dealt its own part.
            foreach (var (a, b) in entered)
            {
                if (!Live(a) || !Live(b)) continue;
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
                if (!Live(a) || !Live(b)) continue;
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
            }
        }

        private static bool Live(Collider2D c) => Object.Alive(c) && c.enabled && c.gameObject.activeInHierarchy;

        /// <summary>The first box on the mask's layers that the segment meets, nearest the start.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            BoxCollider2D best = null;
            float bestT = float.MaxValue;
            foreach (BoxCollider2D box in Boxes())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                var r = box.Bounds;
                float t0 = 0f, t1 = 1f;
                if (!Clip(start.x, end.x - start.x, r.MinX, r.MaxX, ref t0, ref t1)) continue;
                if (!Clip(start.y, end.y - start.y, r.MinY, r.MaxY, ref t0, ref t1)) continue;
                if (t0 < bestT)
                {
                    bestT = t0;
                    best = box;
                }
            }
            return new RaycastHit2D { collider = best };
        }

        private static bool Clip(float p, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9) return p >= min && p <= max;
            float a = (min - p) / d, b = (max - p) / d;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }
}
