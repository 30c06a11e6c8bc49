// Stand-in for UnityEngine.Animator: a current state per layer whose normalized time grows by
// deltaTime x speed (one-second clips) on each of four layers, kept parameters and layer weights,
// and, in place of the controller asset, a table of transitions and motions that the example gives it.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        public const float blendTime = 0.25f;
        public float speed = 1f;
        private Layer[] layers = { new Layer { state = "" }, new Layer { state = "" }, new Layer { state = "" }, new Layer { state = "" } };
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        private List<Transition> transitions = new List<Transition>();
        private List<Motion> motions = new List<Motion>();
        private bool held;

        private struct Layer
        {
            public string state;
            public float time;
            public string next;
            public float blend;
        }

        private struct Transition
        {
            public string from;
            public string to;
            public string parameter;
            public bool value;
        }

        private struct Motion
        {
            public int layer;
            public Transform bone;
            public Vector3 rest;
            public Vector3 reach;
        }

        /// <summary> A clip on the layer swings the bone out by reach and back once a cycle, as far as the layer's weight. </summary>
        public void AddMotion(int layer, Transform bone, Vector3 reach)
        {
            motions.Add(new Motion { layer = layer, bone = bone, rest = bone.localPosition, reach = reach });
        }

        /// <summary>
        /// Base-layer transition from a state (null: any state) to another, when a bool has a value
        /// (null: when the clip ends), after a short blend.
        /// </summary>
        public void AddTransition(string from, string to, string parameter = null, bool value = true)
        {
            transitions.Add(new Transition { from = from, to = to, parameter = parameter, value = value });
        }

        private Layer Get(int layer)
        {
            return layers[layer];
        }

        public void Play(string stateName)
        {
            held = false;
            if (Get(0).state != stateName)
            {
                Play(stateName, 0, 0f);
            }
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            held = false;
            layers[layer < 0 ? 0 : layer] = new Layer { state = stateName, time = normalizedTime };
        }

        public void StartPlayback()
        {
            held = true;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = Get(layerIndex);
            return new AnimatorStateInfo(l.state, l.time);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            Layer l = Get(layerIndex);
            return new AnimatorStateInfo(l.next ?? "", 0f);
        }

        public bool GetBool(string name)
        {
            // An unknown name gives false silently; Unity also logs a warning that the parameter
            // does not exist.
            return bools.TryGetValue(name, out bool v) && v;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float v) ? v : 0f;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            floats[name] = current + (value - current) * Mathf.Clamp01(dampTime > 0f ? deltaTime / dampTime : 1f);
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            weights[layerIndex] = weight;
        }

        public float GetLayerWeight(int layerIndex)
        {
            return weights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1f : 0f;
        }

        internal override void Tick(float deltaTime)
        {
            if (held)
            {
                return;
            }
            for (int index = 0; index < layers.Length; index++)
            {
                Layer l = layers[index];
                l.time += deltaTime * speed;
                if (index == 0 && l.next != null)
                {
                    l.blend += deltaTime;
                    if (l.blend >= blendTime)
                    {
                        // Unity takes each transition's duration from the controller. Here every
                        // blend lasts blendTime seconds of the frame's deltaTime, not multiplied
                        // by speed, and the new state starts at the seconds blended, about 0.25.
                        l = new Layer { state = l.next, time = l.blend };
                    }
                }
                else if (index == 0)
                {
                    foreach (Transition t in transitions)
                    {
                        if ((t.from == null ? l.state != t.to : t.from == l.state)
                            && (t.parameter == null ? l.time >= 1f : GetBool(t.parameter) == t.value))
                        {
                            l.next = t.to;
                            l.blend = 0f;
                            break;
                        }
                    }
                }
                layers[index] = l;
            }
            foreach (Motion m in motions)
            {
                // Unlike a Unity clip, each motion is a cosine swing. With weight 1, normalized
                // time 0.5 gives 0.5 x (1 - cos pi) = 1, the full reach, and times 0 and 1 give
                // the rest position.
                float swing = GetLayerWeight(m.layer) * 0.5f * (1f - (float)System.Math.Cos(2 * System.Math.PI * layers[m.layer].time));
                m.bone.localPosition = m.rest + m.reach * swing;
            }
        }
    }
}
