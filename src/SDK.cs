/*
 * Bridges ad requests to Android and returns rewarded video results to listeners. ShowAD and
 * ShowADVideo fetch the current activity, then call an activity method named after the ADType
 * value; in the Windows editor only the video type answers, with an immediate success.
 * ADCallBackCS takes the result string and fires the reward or no-reward listeners once.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SDK : MonoBehaviour
{
    private static AndroidJavaClass unityClass;
    public static AndroidJavaObject currActivity;
    public static bool IsPause;
    public UnityEvent GetReward;
    public UnityEvent NoReward;
    /// <summary>
    /// Set by GetInstence and again by Awake and Start, so the instance that last ran one of these
    /// is the one returned.
    /// </summary>
    public static SDK sdk;

    public static SDK GetInstence()
    {
        if (sdk == null)
        {
            // AddComponent runs Awake at once, which also stores the new component in sdk.
            sdk = new GameObject("SDK").AddComponent<SDK>();
            // Fresh events are made here because a component created in code has no serialized
            // ones.
            sdk.GetReward = new UnityEvent();
            sdk.NoReward = new UnityEvent();
            GetSdk();
        }
        return sdk;
    }

    void Awake()
    {
        sdk = this;
    }

    void Start()
    {
        sdk = this;
    }

    /// <summary>
    /// 获取jar接口
    /// </summary>
    public static void GetSdk()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                // Looked up again on each ad call; a failure only logs and leaves the earlier
                // activity value in place.
                unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    /// <summary>
    /// 静态方法,便捷调用
    /// </summary>
    /// <param name="name"></param>
    private static void JavaCall(string name)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
                // In the editor, interstitial types do nothing and a video reports success, so
                // reward listeners run immediately.
                if (name == ADType.AD_Video.ToString())
                {
                    GetInstence().ADCallBackCS("1");
                }
                break;
            case RuntimePlatform.Android:
                //调用JAVA方法
                try
                {
                    // The ADType name is used as the Java method name, so enum names have to match
                    // methods on the activity.
                    currActivity.Call(name);
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
                break;
        }
    }

    /// <summary>
    /// 播放插屏广告
    /// </summary>
    /// <param name="ad"></param>
    public static void ShowAD(ADType ad)
    {
        Debug.Log("广告名称：  " + ad);
        GetSdk();
        JavaCall(ad.ToString());
    }

    /// <summary>
    /// 播放激励视频广告
    /// </summary>
    /// <param name="RewardAction"></param>
    /// <param name="NoRewardAction"></param>
    public void ShowADVideo(UnityAction RewardAction, UnityAction NoRewardAction)
    {
        Debug.Log("广告名称：  视频");

        GetSdk();
        try
        {
            // Listeners stay until ADCallBackCS runs, so two requests without a result in between
            // both receive the one result.
            GetReward.AddListener(RewardAction);
            NoReward.AddListener(NoRewardAction);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

        // In the editor, ADCallBackCS runs before this call returns.
        JavaCall(ADType.AD_Video.ToString());
    }

    /// <summary>
    /// 播放激励视频回调
    /// </summary>
    /// <param name="json"></param>
    public void ADCallBackCS(string json)
    {
        // Any string other than "1" or "0" fires neither event but still clears both lists. They
        // are cleared before invoking, so a video asked for by a listener keeps its own listeners.
        UnityEvent getReward = GetReward, noReward = NoReward;
        GetReward = new UnityEvent();
        NoReward = new UnityEvent();
        if (json.Equals("1")) //如果看完播放激励视频，则回调
        {
            getReward.Invoke();
        }
        else if (json.Equals("0"))
        {
            noReward.Invoke();
        }
    }
}
