// Stand-in for the Unity engine (UnityEngine): blank art assets, renderers, audio, camera and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void CopyPropertiesFromMaterial(Material source)
        {
            textures = new Dictionary<string, Texture>(source.textures);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetTexture(string property, Texture texture) => textures[property] = texture;

        public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture t) ? t : null;

        public void SetColor(string property, Color value) => colors[property] = value;

        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }

        private byte[] image;

        /// <summary>
        /// Keeps the bytes as given without decoding them, unlike Unity, which decodes a PNG or JPG
        /// and resizes the texture. EncodeToPNG hands the same bytes back.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            image = data;
            return true;
        }

        public byte[] EncodeToPNG() => image;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
        }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        [SerializeField] private Material m_Material;
        private bool instanced;

        public Material sharedMaterial
        {
            get => m_Material;
            set
            {
                m_Material = value;
                instanced = false;
            }
        }

        public Material material
        {
            get
            {
                if (!instanced)
                {
                    m_Material = m_Material == null ? new Material() : new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    instanced = true;
                }
                return m_Material;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Plays no sound: a set clip is only added to Engine.PlayedClips.
        /// </summary>
        public void Play()
        {
            if (clip != null)
            {
                Engine.PlayedClips.Add(clip);
            }
        }
    }

    public class Camera : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
