// Stand-in for UnityEngine.Camera: main is the enabled camera tagged MainCamera; nothing renders.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && c != null && c.enabled && go.activeInHierarchy)
                    {
                        return c;
                    }
                }
                return null;
            }
        }
    }
}
