// Stand-in for UnityEngine.ScriptableObject: data assets.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T asset = (T)System.Activator.CreateInstance(typeof(T), true);
            Engine.Fill(asset);
            return asset;
        }
    }
}
