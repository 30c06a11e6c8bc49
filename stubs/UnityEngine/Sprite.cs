// Stand-in for UnityEngine.Sprite: a blank placeholder picture known by name.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
