// Stand-in for UnityEngine.AudioSource: plays blank clips for their length, or on while it loops.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool paused;
        private float played = -1f;

        public bool isPlaying
        {
            get { return played >= 0f && !paused; }
        }

        /// <summary> The clip that is playing or paused, for what the example shows. </summary>
        public string state
        {
            get { return played < 0f || clip == null ? "" : clip.name + (paused ? " (paused)" : ""); }
        }

        public void Play()
        {
            played = 0f;
            paused = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            clip = oneShot;
            Play();
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        internal override void Tick(float deltaTime)
        {
            if (isPlaying)
            {
                played += Engine.frameTime;
                if (!loop && clip != null && played >= clip.length)
                {
                    played = -1f;
                }
            }
        }
    }
}
