// Stand-in for Unity's engine (UnityEngine): camera, plain physics, renderers, audio, materials
// and textures. Sizes of colliders and renderers are set by the host; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.scene
            .Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.camera).FirstOrDefault(c => c && c.enabled);
        public static Camera mainCamera => main;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var scale = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / p.z;
            return new Vector3(Screen.width / 2f + p.x * scale, Screen.height / 2f + p.y * scale, p.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one, center;
        public Bounds bounds => new Bounds(transform.position + center, Vector3.Scale(size, transform.localScale));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material("Default-Diffuse");
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.localScale));
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Projector : Behaviour
    {
        public Material material = new Material("Projector");
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        // Plain physics: a force moves the body at once by force / mass times the frame step.
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddForce(Vector3 force) => transform.position += force / mass * Time.deltaTime;
        public void AddRelativeForce(float x, float y, float z) => AddForce(transform.rotation * new Vector3(x, y, z));
    }

    public class Collision
    {
        public readonly Collider collider;
        public Collision(Collider other) { collider = other; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

        /// <summary>
        /// The ray is tested against each collider's axis-aligned box from bounds, so rotation and
        /// shape are ignored here; Unity tests the collider's real shape.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = Mathf.Infinity };
            var d = direction.normalized;
            foreach (var c in Engine.scene.Where(g => g.activeInHierarchy).Select(g => g.collider).Where(c => c && c.enabled))
            {
                var b = c.bounds;
                float near = 0, far = maxDistance;
                bool missed = false;
                for (int i = 0; i < 3 && !missed; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z, hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
                    if (Math.Abs(v) < 1e-8f) { missed = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
                    missed = near > far;
                }
                if (!missed && near > 0 && near < hit.distance) hit = new RaycastHit { distance = near, collider = c };
            }
            return hit.collider != null;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        /// <summary>
        /// isPlaying stays true until Stop here, since nothing ends the clip; in Unity it turns
        /// false once the clip has finished.
        /// </summary>
        public bool isPlaying { get; private set; }
        /// <summary>Every clip played, in order, so a run can see it.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { isPlaying = true; played.Add(clip); }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        /// <summary>
        /// volumeScale is ignored here; Unity scales the one-shot's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(string name) { this.name = name; }
        public void SetColor(string propertyName, Color color) => properties[propertyName] = color;
        public void SetTexture(string propertyName, Texture texture) => properties[propertyName] = texture;
    }

    public class Texture : Object
    {
        public int width, height;
        public Texture(string name, int width = 8, int height = 8) { this.name = name; this.width = width; this.height = height; }
    }

    public class Texture2D : Texture
    {
        internal byte[] rgba;
        public Texture2D(int width, int height) : base("", width, height) { rgba = Enumerable.Repeat((byte)205, width * height * 4).ToArray(); }

        public byte[] EncodeToJPG()
        {
            var stream = new System.IO.MemoryStream();
            new StbImageWriteSharp.ImageWriter().WriteJpg(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
            return stream.ToArray();
        }
    }
}
