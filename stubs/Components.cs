// Stand-in for the Unity engine's built-in components the scripts use: Camera, SpriteRenderer and Sprite,
// Animator, AudioSource and AudioClip, Canvas. Nothing is rendered and nothing is heard; an Animator has no
// controller: it holds the state last played, and the host (a test) plays what a controller would.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float HalfFieldOfView = 30; // field of view 60°, perspective
        float mAspect;
        public float aspect { get => mAspect > 0 ? mAspect : (float)Screen.width / Screen.height; set => mAspect = value; }

        // the enabled Camera on the active object tagged "MainCamera"
        public static Camera main
        {
            get
            {
                foreach (var g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        // half the view's height, in world units, at distance 1
        static float Slope => (float)System.Math.Tan(HalfFieldOfView * System.Math.PI / 180);

        // the z of a screen point is its distance from the camera; linear also when negative
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(
                c.x + (p.x / Screen.width * 2 - 1) * p.z * Slope * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * p.z * Slope,
                c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            float d = p.z - c.z;
            return new Vector3(
                ((p.x - c.x) / (d * Slope * aspect) + 1) / 2 * Screen.width,
                ((p.y - c.y) / (d * Slope) + 1) / 2 * Screen.height,
                d);
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; }
        // Host: a sprite of that name and size in world units
        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            bounds = new Bounds { size = size };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public Bounds bounds
        {
            get
            {
                var size = sprite == null ? Vector3.zero : sprite.bounds.size;
                var s = transform.lossyScale;
                return new Bounds { size = new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0) };
            }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state, tag;
        public float normalizedTime { get; }
        internal AnimatorStateInfo(string state, string tag, float normalizedTime)
        {
            this.state = state;
            this.tag = tag;
            this.normalizedTime = normalizedTime;
        }
        public bool IsName(string name) => state == name;
        public bool IsTag(string tag) => this.tag == tag;
    }

    public class Animator : Behaviour
    {
        string state;
        float time;
        // Host: clip length in seconds, the tag of each state, and the last trigger set (what a controller would act on)
        public float length = 1;
        public Dictionary<string, string> tags = new Dictionary<string, string>();
        public string trigger;

        // a state already playing goes on from where it is
        public void Play(string name)
        {
            if (name == state) return;
            state = name;
            time = 0;
        }
        public void SetTrigger(string name) => trigger = name;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo(state, state != null && tags.TryGetValue(state, out var t) ? t : null, time);

        internal void Advance(float deltaTime) => time += deltaTime / length;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        // Host: the clip of the last PlayOneShot
        public AudioClip lastOneShot;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public class Canvas : Behaviour { }

    public enum TextAnchor { MiddleLeft, MiddleCenter }
}
