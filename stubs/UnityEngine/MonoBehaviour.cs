// Stand-in for UnityEngine.MonoBehaviour: the base of the scripts; the engine finds their
// message methods (Awake, Start, Update, ...) by name.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine, frame = Time.frameCount };
            if (Engine.Step(c))
            {
                Engine.coroutines.Add(c);
            }
            return c;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
