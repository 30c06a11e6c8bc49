// Stand-in for the Android bridge (AndroidJavaClass and AndroidJavaObject), the ad host's plain
// stand-in: Call prints the method asked for, e.g. "Android: ChaPing".
namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android: " + methodName);
        }

        public void Dispose()
        {
        }
    }
}
