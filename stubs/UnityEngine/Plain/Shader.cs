// Stand-in for Unity's Shader: a named shader; Find gives a shader of the asked name (there is no shader code here).
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        Shader(string name)
        {
            this.name = name;
        }

        public static Shader Find(string name)
        {
            if (name == null) return null;
            return new Shader(name);
        }
    }
}
