/*
 * Receives the native ad layer's video result and turns a success into a one-shot reward callback.
 * It also runs the coroutines that time delayed full-screen ads and the video icon. Evledex4Unity
 * creates this component and reaches it through the static Instance, which stays null until Awake
 * has run. Each frame, LateUpdate asks Evledex4Unity whether the first touch hit the video icon,
 * and if it did, starts video ad "21".
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class AdVedioCallBack : MonoBehaviour
{

    Action callback;

    static AdVedioCallBack mInstance;
    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // A message that is not an integer makes int.Parse throw, so no callback runs. Only
            // the value 1 reaches the callback; any other number is ignored.
            int show = int.Parse(result);
            if (show == 1)
            {
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    Debug.Log("+++ VedioCallBack.Invoke()");
                    callback();
                    // Cleared after one call so a later video's success message cannot grant this
                    // reward again.
                    callback = null;
                }else
                {
                    Debug.Log("+++ callback is null !!!");
                }
            }
        }
    }

    /// <summary>
    /// Overwrites any earlier callback, so only the one set last before a success message runs.
    /// </summary>
    public void SetCallback(Action action)
    {
        this.callback = action;
    }
    #region 延迟出现广告
    //分配到的广告编号给到此方法
    IEnumerator IEShowDelay(string adNumber)
    {
        Debug.Log("+++ IEnumerator IEShowDelay()");

        float time = 0;

        // Only "12" has work before the wait: the first call ever sets the ISFIRST flag, and later
        // calls schedule the video icon.
        if (adNumber.Equals("11"))//鱼被放生的广告
        {
        }
        else if (adNumber.Equals("12"))
        {
            //游戏第一次启动的第一条广告，假设为 0
            if(0 == PlayerPrefs.GetInt("ISFIRST",0))
            {
                PlayerPrefs.SetInt("ISFIRST", 1);
            }else
            {
                //显示视频转圈的点击钱要补上的延迟秒数
                ShowVideoIconDelay(0);
            }
        }else//很显然没补上广告分配的编号
        {
        }
        // Real time is used so that Time.timeScale does not stretch the wait.
        float deadline = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < deadline)
            yield return 0;

        Evledex4Unity.Instance.ShowFullScreenAd(adNumber);

        Debug.Log("+++ Show Delay Ad after " + time + " seconds");
        
    }
    public void ShowDelayFullScreen(string adNumber)
    {
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        // Started by name so that CancelPauseAd can stop it with StopCoroutine using the same
        // string.
        StartCoroutine("IEShowDelay", adNumber);
    }
    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }
    #endregion

    #region 视频转圈
    public void LateUpdate()
    {
        if (Evledex4Unity.Instance.CheckInVideoIconArea())
        {
            //显示视频广告
            Evledex4Unity.Instance.ShowVideoAd("21");
        }
    }

    public void ShowVideoIconDelay(int type)
    {
        // Stops any pending Delay first, so repeated calls leave a single 0.6 s timer and the icon
        // is shown once.
        CancelIcon();
        StartCoroutine("Delay", type);
    }

    public void CancelIcon()
    {
        StopCoroutine("Delay");
    }

    IEnumerator Delay(int type)
    {
        yield return new WaitForSeconds(0.6f);
        Evledex4Unity.Instance.ShowVideoIcon(type);
    }
    #endregion
}
