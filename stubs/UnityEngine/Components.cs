// Stand-in for the Unity engine (UnityEngine): the components and assets the scripts use. Nothing is
// drawn or heard; each keeps the state the scripts set (what was last played, the state, colour, text)
// as public members, so that the player's `inspect` can show it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { public Sprite(string name) : base(name) { } }
    public class Texture : Object { public Texture(string name) : base(name) { } }
    public class AudioClip : Object { public AudioClip(string name) : base(name) { } }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = 2000;
        public Material(string name) : base(name) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public int sortingOrder, sortingLayerID;
        /// <summary>
        /// Unity's material gives the renderer its own copy of the shared material; this stub
        /// returns the shared material itself, creating one only when there is none, so a colour
        /// change here also changes every renderer sharing that material.
        /// </summary>
        public Material material { get => sharedMaterial ??= new Material(name); set => sharedMaterial = value; }
        public Material[] sharedMaterials => sharedMaterial ? new[] { sharedMaterial } : new Material[0];
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class TextMesh : Component { public string text = ""; }
    public class Light : Behaviour { public Color color = Color.white; }
    public class Rigidbody : Component { public bool detectCollisions = true; }
    public class Collider : Component { public bool enabled = true; }

    /// <summary>An axis-aligned box: centre offset and size in world units; rotation and scale are ignored.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal Vector3 Min => transform.position + center - size / 2;
        internal Vector3 Max => transform.position + center + size / 2;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip, lastPlayed;
        public float volume = 1, pitch = 1;
        public int plays;
        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip c) { lastPlayed = c; plays++; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state = "";
        public Dictionary<string, int> parameters = new Dictionary<string, int>();
        public void Play(string stateName) => state = stateName;
        public void SetInteger(string parameter, int value) => parameters[parameter] = value;
    }

    public class Animation : Behaviour
    {
        public string playing = "";
        public bool Play(string clipName) { playing = clipName; return true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        /// <summary>
        /// The withChildren argument is ignored here: only this system's flag changes, whereas
        /// Unity would also play or stop child particle systems when it is true.
        /// </summary>
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop(bool withChildren) => isPlaying = false;
    }

    /// <summary>Walks its object straight toward its destination at its speed, unless stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public bool hasDestination, isStopped;
        public bool SetDestination(Vector3 target) { destination = target; hasDestination = true; return true; }
        public void Resume() => isStopped = false;
        public void Stop() => isStopped = true;

        void Update()
        {
            if (!hasDestination || isStopped) return;
            Vector3 d = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = d.magnitude <= step ? destination : transform.position + d.normalized * step;
        }
    }

    /// <summary>An orthographic camera: a screen point maps to a ray along the camera's forward axis.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, nearClipPlane = 0.3f;

        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        float Height => orthographicSize * 2;
        float Width => Height * Screen.width / Screen.height;

        /// <summary>
        /// Every camera is treated as orthographic, and the ray starts on the camera's own plane
        /// with nearClipPlane unused; in Unity a perspective camera, its default, sends rays out
        /// from the camera's position, and rays start on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float dx = (p.x / Screen.width - 0.5f) * Width, dy = (p.y / Screen.height - 0.5f) * Height;
            return new Ray(transform.position + transform.right * dx + transform.up * dy, transform.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            return new Vector3((l.x / Width + 0.5f) * Screen.width, (l.y / Height + 0.5f) * Screen.height, l.z);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

        /// <summary>The nearest box the ray enters within maxDistance; boxes that hold the origin are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (var box in Engine.Colliders())
            {
                Vector3 min = box.Min, max = box.Max;
                float near = 0, far = float.PositiveInfinity;
                bool inside = true, miss = false;
                for (int a = 0; a < 3 && !miss; a++)
                {
                    float o = a == 0 ? origin.x : a == 1 ? origin.y : origin.z, v = a == 0 ? d.x : a == 1 ? d.y : d.z;
                    float lo = a == 0 ? min.x : a == 1 ? min.y : min.z, hi = a == 0 ? max.x : a == 1 ? max.y : max.z;
                    if (o < lo || o > hi) inside = false;
                    if (System.Math.Abs(v) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (miss || inside || near > far || near > best) continue;
                best = near;
                hit = new RaycastHit { collider = box, point = origin + d * near, distance = near };
            }
            return hit.collider;
        }
    }
}
