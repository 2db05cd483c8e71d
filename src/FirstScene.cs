/*
 * Launch scene script: caps the frame rate at 30, initializes SceneMgr, then loads the Loading
 * scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class FirstScene : MonoBehaviour {

    private void Awake() {
        Application.targetFrameRate = 30; // 目标30帧
    }

    // Use this for initialization
    IEnumerator Start() {
        SceneMgr.Instance.Initialize();
        AsyncOperation operation = SceneManager.LoadSceneAsync("Loading");
        // Activation is held while loading runs and switched back on after the yield, letting the
        // scene activate once loading reaches its final stage.
        operation.allowSceneActivation = false;

        if (operation.progress < 0.9f) {
            yield return null;
        }

        operation.allowSceneActivation = true;
    }
}
