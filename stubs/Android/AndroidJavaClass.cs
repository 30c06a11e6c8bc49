// Stand-in for UnityEngine.AndroidJavaClass, the ad host's plain stand-in (see AndroidJavaObject).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
