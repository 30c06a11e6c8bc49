// Stand-in for UnityEngine.Resources: every asset asked for is a blank placeholder of that name.
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            T asset = (T)System.Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }
    }
}
