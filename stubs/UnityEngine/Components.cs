// Stand-in for the Unity engine's assets and rendering components as plain data: Sprite, AudioClip, textures, materials,
// renderers, the audio source, particles, the orthographic camera; and the attributes that scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { public Rect rect = new Rect(0, 0, 100, 100); }
    public class AudioClip : Object { }
    public class TextAsset : Object { }
    public class Texture : Object { }
    public enum TextureFormat { RGB24 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>
        /// Always gives an empty array in this stub, unlike Unity, which encodes the texture's
        /// pixels as PNG.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }
    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { }
    }
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color = Color.white;
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
        public void SetColor(string property, Color c) { colors[property] = c; }
        public void SetTextureScale(string property, Vector2 scale) { }
        public void SetTextureOffset(string property, Vector2 offset) { }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public Material[] materials { get { return new[] { material }; } }
        /// <summary>
        /// Centred on the position with the scale as size in this stub, unlike Unity, which bounds
        /// the rendered geometry.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class TrailRenderer : Renderer { }

    public enum AnimatorUpdateMode { UnscaledTime }
    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        public void Play(string stateName) { }
    }

    public class ParticleSystem : Component { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound plays and isPlaying stays true until Pause or Stop, unlike Unity, where it ends
        /// with a non-looping clip.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);
        /// <summary>
        /// Uses the whole screen, unlike Unity, which uses the camera's pixel rect.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public RenderTexture targetTexture;
        public static Camera main
        {
            get { GameObject go = GameObject.FindWithTag("MainCamera"); return go ? go.GetComponent<Camera>() : null; }
        }
        float Scale { get { return 2 * orthographicSize / Screen.height; } }
        // Orthographic, along the camera's rotation: screen right and up are the camera's right and up.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * Scale, (p.y - Screen.height / 2f) * Scale, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(v.x / Scale + Screen.width / 2f, v.y / Scale + Screen.height / 2f, v.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
        public void Render() { }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 world) { return cam ? (Vector2)cam.WorldToScreenPoint(world) : (Vector2)world; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
