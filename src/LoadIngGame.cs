/*
 * Loads the FramGame scene asynchronously while filling a progress image, holding activation back
 * until loading reaches its 0.9 ceiling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadIngGame : MonoBehaviour
{
    public Image loading_index;
    private AsyncOperation async;//异步加载操作。。场景的异步操作 开始标记
    private float progressValue;//测试进度显示
    void Start()
    {

        StartCoroutine(loadScene());
    }
    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync("FramGame");//开始加载场景
        // With activation off, progress stops at 0.9 and isDone stays false until activation is
        // allowed.
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            if (async.progress < 0.9f)
            {
                progressValue = async.progress; // async.progress正在加载场景进度  进度最大为0.9
            }
            else
            {
                // Snaps the bar to full once loading is done, so it doesn't stop at 90 percent.
                progressValue = 1f;
            }

            //进度条显示
            loading_index.fillAmount = progressValue;
            if (progressValue >= 0.9)
            {
                async.allowSceneActivation = true;
            }

            yield return null;
        }

    }

}
