// Stand-in for the engine's built-in components, cameras, raycasts and device calls. There are no
// dynamics, sound or rendering: components hold the values the scripts set; cameras map 100 screen
// pixels to a world unit around their position; raycasts test the boxes of enabled BoxColliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }

        public static Camera[] allCameras
        {
            get { return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Camera>().Where(c => c.enabled).ToArray(); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Only the camera's position counts here; Unity also applies the camera's rotation and
            // projection, so a turned or perspective camera maps points differently there.
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) * 100 + Screen.width / 2f, (position.y - c.y) * 100 + Screen.height / 2f, position.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) / 100, c.y + (position.y - Screen.height / 2f) / 100, c.z + position.z);
        }

        /// <summary>
        /// The ray always points along world +z from the screen point, unlike Unity, whose ray
        /// follows the camera's view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque, rpm;
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public bool isKinematic;
        public float mass = 1;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

        // The nearest enabled box on an active object; a box the ray starts inside is passed over.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (BoxCollider box in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>().Where(b => b.enabled))
            {
                // Boxes are tested as axis-aligned and the object's rotation is ignored, unlike in
                // Unity.
                Vector3 scale = box.transform.lossyScale, centre = box.transform.position + Vector3.Scale(box.center, scale);
                Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;
                float near = 0, far = float.PositiveInfinity;
                float[] o = { origin.x - centre.x, origin.y - centre.y, origin.z - centre.z }, d = { direction.x, direction.y, direction.z };
                float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
                if (o.Select((v, i) => Math.Abs(v) <= h[i]).All(inside => inside)) continue;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0) { if (Math.Abs(o[i]) > h[i]) near = float.PositiveInfinity; continue; }
                    float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near <= distance && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = box, distance = near, point = origin + direction * near };
            }
            return hitInfo.collider != null;
        }
    }

    public struct ContactPoint
    {
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint[] contacts;
    }

    public enum QueueMode { CompleteOthers, PlayNow }

    public class AnimationState
    {
        public float speed = 1, time, length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>The clip last asked to play, for the host to show.</summary>
        public string playing;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown clip name makes a new state here, where Unity returns null.
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        public bool Play() { return Play("default"); }
        /// <summary>
        /// Play always reports true and plays nothing; Unity returns false when no such clip
        /// exists.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        /// <summary>
        /// The queue mode is ignored and the clip starts at once.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return this[animation]; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true, loop;
        public float volume = 1, pitch = 1;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        /// <summary>
        /// The delay is ignored, and isPlaying stays true until Stop, since no clip ever ends here.
        /// </summary>
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>The clip last played once, for the host to show.</summary>
        public AudioClip oneShot;
        public void PlayOneShot(AudioClip clip) { oneShot = clip; }
    }

    public static class Handheld
    {
        public static void Vibrate() { Engine.Log("Device: vibrate"); }
    }

    /// <summary>Stands in for a Java object on the device: each call prints what was asked of it.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Engine.Log("Device: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)Activator.CreateInstance(typeof(T), className);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
