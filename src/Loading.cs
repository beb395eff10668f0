/*
 * Picks the next scene and loads it asynchronously while showing progress. The coroutine runs
 * synchronously up to its first yield, so async is already assigned when Update first reads its
 * progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Loading : MonoBehaviour
{
    public Image loadingUI;
    public Text loadingLabel;
    AsyncOperation async;
    public LevelData levelData;
    void Start()
    {
        loadingUI.fillAmount = 0;
        StartCoroutine(LoadScene());
    }
    void Update()
    {
        loadingUI.fillAmount = async.progress;
        // A progress of 0.457 fills the bar to 0.457 and shows "Loading 45%".
        loadingLabel.text = string.Format("Loading {0}%", (int)(async.progress * 100));
    }
    IEnumerator LoadScene()
    {
        // Level 1 is Survive, level 2 is Campign, and any other number is Hunt.
        if(levelData.levelNumber==1)
        {
            levelData.gameType.gameType = GameType.Type.Survive;
        }
        else if(levelData.levelNumber == 2)
        {
            levelData.gameType.gameType = GameType.Type.Campign;
        }
        else
        {
            levelData.gameType.gameType = GameType.Type.Hunt;
        }
        // A target left in Global (main menu, restart) goes first, and only once.
        string sceneName = Global.GetInstance().GetSceneName();
        Global.GetInstance().loadName = null;
        // With no name stored in Global, levelNumber indexes levelNames; for example, level 2
        // loads levelNames[2].
        async = SceneManager.LoadSceneAsync(string.IsNullOrEmpty(sceneName) ? levelData.levelNames[levelData.levelNumber] : sceneName);
            yield return async;
    }
}
