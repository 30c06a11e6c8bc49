// Stand-in for UnityEngine.Gradient: kept as data only.
namespace UnityEngine
{
    [System.Serializable]
    public class Gradient
    {
    }
}
