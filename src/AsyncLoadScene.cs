/*
 * Loads a scene in the background and holds back activation until a minimum delay has passed,
 * measured from Start. Activation also needs either autoConfirm to be set or Confirm to be called.
 * Load starts a coroutine that polls the operation every frame. Once loading is ready and the
 * delay is met, the action from SetLoadCode runs on each frame, and the action from SetConfirmCode
 * runs on each Confirm call made after loading reaches 0.9.
 */
using System.Collections;
using System.Collections.Generic;

using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsyncLoadScene : MonoBehaviour
{
    [SerializeField]
    private float delayTime;
    [SerializeField]
    private bool autoConfirm=false;

    private bool start=false;
    AsyncOperation async;
    private float timer;
    private Action action;
    private float progress;
    private Action loadAction;
    private Action confirmAction;

    void Start()
    {
        progress = 0f;
        timer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void Load(string sceneName)
    {
        StartCoroutine(AsyncLoad(sceneName));
    }
    private IEnumerator AsyncLoad(string nextSceneName)
    {
        async = SceneManager.LoadSceneAsync(nextSceneName);
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            progress = async.progress;
            // Unity holds progress at 0.9 while allowSceneActivation is false, so this value marks
            // the "ready" point.
            if (async.progress >= 0.9f)
            {
                if (Time.time - timer >= delayTime)
                {
                    loadAction?.Invoke();
                    if (autoConfirm)
                        start = true;
                    async.allowSceneActivation = start;
                }
            }
            yield return null;
        }
    }

    public void SetConfirmCode(Action action)
    {
        confirmAction = action;
    }
    public void SetLoadCode(Action action)
    {
        loadAction = action;
    }

    public void Confirm()
    {
        if (progress >= 0.9f)
        {
            confirmAction?.Invoke();
            start = true;
        }
    }


}
