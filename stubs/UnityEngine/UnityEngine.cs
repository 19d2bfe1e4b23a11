// A plain stand-in for Unity's UnityEngine, holding only the members that the seed script, its
// example and its tests call. It is not the engine: there is no renderer, no GPU and no game loop;
// whoever plays the engine's part adds components, sets Time.time and calls Start and Update.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial { get; set; }

        // In Unity the engine's culling sets this.
        public bool isVisible { get; set; }
    }

    public class Material
    {
        private readonly HashSet<string> properties;
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        // Lists the properties that the material's shader has besides _MainTex.
        public Material(params string[] shaderProperties)
        {
            properties = new HashSet<string>(shaderProperties) { "_MainTex" };
        }

        public Texture mainTexture
        {
            get => GetTexture("_MainTex");
            set => SetTexture("_MainTex", value);
        }

        public bool HasProperty(string name) => properties.Contains(name);

        public void SetTexture(string name, Texture value) => textures[name] = value;

        public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
    }

    public enum TextureFormat
    {
        RGBA32
    }

    public class Texture
    {
    }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            pixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);

        public Color[] GetPixels() => (Color[])pixels.Clone();

        // There is no GPU to upload the pixels to, so this does nothing.
        public void Apply(bool updateMipmaps)
        {
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        // Clamps t to 0..1, as Unity's does.
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Time
    {
        // Set by whoever plays the engine's part.
        public static float time { get; set; }
    }
}
