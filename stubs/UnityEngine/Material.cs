// Stand-in for UnityEngine.Material: its one property is the texture it shows.
namespace UnityEngine
{
    public sealed class Material : Object
    {
        public Texture mainTexture;

        public Material(string name, Texture mainTexture = null)
        {
            this.name = name;
            this.mainTexture = mainTexture;
        }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            mainTexture = mat.mainTexture;
        }
    }
}
