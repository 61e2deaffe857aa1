// Stand-in for Unity's Material: a shader and the colors, floats and textures set on it (color is "_Color", mainTexture is "_MainTex").
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        internal Shader shader;
        internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Dictionary<string, float> floats = new Dictionary<string, float>();
        internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        // The renderer whose own copy this is (Renderer.material), or null for a shared material.
        internal Renderer owner;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        /// <summary>
        /// Unity's copy constructor is public; here only code in this assembly can copy a material.
        /// </summary>
        internal Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        /// <summary>
        /// These getters are public in Unity but internal here, so game code can set colors, floats
        /// and textures but cannot read them back by name.
        /// </summary>
        internal Color GetColor(string name)
        {
            Color value;
            return colors.TryGetValue(name, out value) ? value : Color.white;
        }

        internal float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0f;
        }

        internal Texture GetTexture(string name)
        {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }
    }
}
