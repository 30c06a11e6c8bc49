// Stand-in for UnityEngine.AudioSource: its blank clips have no length, so one is still playing
// afterwards only while it loops.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool paused;
        private bool played;

        public bool isPlaying
        {
            get { return played && loop && !paused; }
        }

        /// <summary> The clip played last, and whether it plays on, for what the example shows. </summary>
        public string state
        {
            get { return !played || clip == null ? "" : clip.name + (paused ? " (paused)" : loop ? "" : " (played)"); }
        }

        public void Play()
        {
            played = true;
            paused = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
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
    }
}
