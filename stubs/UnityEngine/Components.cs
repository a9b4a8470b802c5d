// Stand-in for the Unity engine's audio, animation, rendering and camera components: each keeps
// its state plainly (clip and playing state, animator parameters, colours and materials); nothing
// is heard or drawn. Not Unity: a plain replacement.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }

        public void Stop() { isPlaying = false; }
    }

    /// <summary>With no animator controller there is no named state.</summary>
    public struct AnimatorStateInfo
    {
        public bool IsName(string name) { return false; }
    }

    /// <summary>Keeps its parameters and speed; with no controller it is in no named state.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        internal readonly HashSet<string> triggers = new HashSet<string>();
        internal readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        /// <summary>Host: the last trigger set, for checks.</summary>
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            lastTrigger = name;
        }

        public void ResetTrigger(string name) { triggers.Remove(name); }

        public void SetInteger(string name, int value) { integers[name] = value; }

        public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Vector2 mainTextureOffset;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }

        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class Renderer : Component
    {
        Material[] sharedMaterials = { new Material() };

        public bool enabled = true;

        public Material material
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        /// <summary>A copy of the array, as in Unity; assign a whole array to change it.</summary>
        public Material[] materials
        {
            get { return (Material[])sharedMaterials.Clone(); }
            set { sharedMaterials = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.ActiveComponents<Camera>().Find(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        /// <summary>Perspective: the point at distance z in front of the camera under screen pixel (x, y).</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth, (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
