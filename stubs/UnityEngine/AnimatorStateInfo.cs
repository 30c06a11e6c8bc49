// Stand-in for UnityEngine.AnimatorStateInfo: an animator state and its normalized time.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;

        public AnimatorStateInfo(string name, float normalizedTime)
        {
            this.name = name;
            this.normalizedTime = normalizedTime;
        }

        /// <summary> The state's name, for what the example shows. </summary>
        public string name { get; }

        public bool IsName(string name)
        {
            return this.name == name;
        }
    }
}
