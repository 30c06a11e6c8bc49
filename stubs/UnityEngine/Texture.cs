// Stand-in for UnityEngine.Texture: a blank placeholder known by name.
namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name)
        {
            this.name = name;
        }
    }
}
