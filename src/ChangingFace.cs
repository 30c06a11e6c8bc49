/*
 * Plays frame-by-frame facial expressions by copying materials onto the face's first material at
 * scheduled times. Each named FaceAnima lists keyframes, each holding a material index and a start
 * time. Update advances a timer and applies each keyframe once its time is reached, restarting
 * when the animation loops. Play, Pause and Stop control the single current animation, whose
 * playing flag marks it as active.
 */
using UnityEngine;

public class ChangingFace : MonoBehaviour
{
    public SkinnedMeshRenderer faceSkinMeshRenderer;
    public Material[] faceMaterial;
    public FaceAnima[] faceAnimas;

    private FaceAnima playingAnima;
    private bool isPause;
    private float playTimer;
    private int playIndex=0;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!isPause && playingAnima != null && playingAnima.playing)
        {
            // At most one keyframe is applied per frame, so several keyframes due at the same
            // moment are spread over successive frames.
            if (playIndex < playingAnima.animaAxis.Length)
            {
                playTimer += Time.deltaTime;
                Anima anima = playingAnima.animaAxis[playIndex];
                if (playTimer >= anima.playTime)
                {
                    SetFaceMaterial(faceMaterial[anima.index]);
                    playIndex++;
                }
            }
            else
            {
                // A finished animation that does not loop keeps its playing flag set and stays on
                // its last material.
                if (playingAnima.loop)
                {
                    playTimer = 0;
                    playIndex = 0;
                }
            }
        }
    }

    public void Play(string name, int staIndex = -1)
    {
        // A name that matches no entry changes nothing.
        for (int i = 0; i < faceAnimas.Length; i++)
        {
            FaceAnima anima = faceAnimas[i];
            if (anima.name == name)
            {
                // Calling Play again for the current animation only unpauses it and can jump to
                // keyframe staIndex by setting the timer to that keyframe's time. For example,
                // staIndex 2 with time 0.5 resumes at 0.5 seconds. Otherwise the found animation
                // restarts from keyframe 0.
                if (playingAnima != null && playingAnima.name == anima.name&&playingAnima.playing)
                {
                    if (isPause)
                    {
                        isPause = false;
                    }
                    if (staIndex >= 0 && staIndex < playingAnima.animaAxis.Length)
                    {
                        playTimer = playingAnima.animaAxis[staIndex].playTime;
                        playIndex = staIndex;
                    }
                    break;
                }
                else
                {
                    if (playingAnima != null)
                    {
                        playingAnima.playing = false;
                    }
                    playingAnima = anima;
                    playingAnima.playing = true;
                    isPause = false;
                    playTimer = 0;
                    playIndex = 0;
                    break;
                }
            }
        }
    }

    public void Stop()
    {
        if (playingAnima != null)
        {
            playingAnima.playing = false;
        }
        isPause = false;
    }

    public void Pause()
    {
        isPause = true;
    }

    public float GetCurrentAnimaNormalTime()
    {
        if (playingAnima != null)
        {
            // Progress is the timer divided by the last keyframe's time. For example, 1 second
            // into keyframes ending at 4 seconds gives 0.25.
            return  playTimer/playingAnima.animaAxis[playingAnima.animaAxis.Length-1].playTime;
        }
        return 0;
    }

    public bool IsPlaying(string name)
    {
        if (playingAnima == null)
        {
            return false;
        }
        else if (name == playingAnima.name)
        {
            return true;
        }
        return false;
    }

    private void SetFaceMaterial(Material material)
    {
        // Properties are copied into the renderer's first material instance rather than assigning
        // a new material.
        faceSkinMeshRenderer.materials[0].CopyPropertiesFromMaterial(material);
    }

    [System.Serializable]
    public class FaceAnima
    {
        public string name = "Undefind";
        public bool loop = false;
        public Anima[] animaAxis;
        [HideInInspector]
        public bool playing = false;
    }
    [System.Serializable]
    public class Anima
    {
        public int index = 0;
        [Min(0)]
        public float playTime = 0;
    }
}
