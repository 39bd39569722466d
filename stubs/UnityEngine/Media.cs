// Stand-in of the Unity engine (UnityEngine): camera, renderers, animator, sound and resources; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>An orthographic camera.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float farClipPlane = 1000;

        /// <summary>The camera on the object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                // Unlike Unity, which gives the first enabled camera tagged "MainCamera", this
                // does not check whether the camera is enabled.
                GameObject tagged = GameObject.FindWithTag("MainCamera");
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// Ignores the camera's rotation and assumes it looks along +z, while Unity uses its full
        /// transform and also handles perspective cameras.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x * 2 - 1) * halfWidth, centre.y + (position.y * 2 - 1) * orthographicSize, centre.z + position.z);
        }

        internal bool Sees(Bounds bounds)
        {
            Vector3 min = ViewportToWorldPoint(Vector3.zero), max = ViewportToWorldPoint(new Vector3(1, 1, 0));
            return bounds.max.x >= min.x && bounds.min.x <= max.x && bounds.max.y >= min.y && bounds.min.y <= max.y;
        }
    }

    public sealed class Renderer : Component
    {
        public bool enabled = true;
        internal bool visible;
        Material sharedMaterial;

        public Material material
        {
            get
            {
                // A new empty material is made on first use and kept, while Unity copies the
                // renderer's shared material into an instance of its own.
                if (sharedMaterial == null)
                {
                    sharedMaterial = new Material();
                }
                return sharedMaterial;
            }
        }

        /// <summary>Its object's collider box, or its position.</summary>
        internal Bounds bounds
        {
            get
            {
                Collider collider = GetComponent<Collider>();
                return collider != null ? collider.bounds : new Bounds(transform.position, Vector3.zero);
            }
        }
    }

    /// <summary>Keeps the texture offsets set on it.</summary>
    public sealed class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 offset;
            return offsets.TryGetValue(propertyName, out offset) ? offset : Vector2.zero;
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    /// <summary>Keeps the parameters set; its state is always the default one.</summary>
    public sealed class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
            {
                hash = hash * 31 + c;
            }
            return hash;
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        /// <summary>
        /// The trigger stays set here; in Unity it is cleared once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Silent.</summary>
    public sealed class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public sealed class Texture2D : Object
    {
        public Texture2D(string name) { this.name = name; }
    }

    public static class Resources
    {
        /// <summary>A texture named after the path where Resources/path.png is beside the program, else null.</summary>
        public static Object Load(string path)
        {
            return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D(path) : null;
        }
    }
}
