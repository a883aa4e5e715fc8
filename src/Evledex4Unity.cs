/*
 * Bridges the game to two native Android classes, one for ads and one for payments, through
 * Unity's Java interop. The lazily created Instance loads both classes and the current activity
 * and starts both native SDKs. It also creates two GameObjects and gives their names to the native
 * side so results can be sent back. Game code then calls through this class to show ads, start
 * purchases and react to button clicks. Ad timing lives in AdVedioCallBack, reached through its
 * static Instance, and isShowVideoIcon links icon display to the per-frame touch check.
 */
using UnityEngine;
using System;

public class Evledex4Unity
{
    private readonly string AndroidAdClassName = "com.sdkUnity.UnityApiAbsent";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "pay.unity.UnityPayAbsent";
    /// <summary>
    /// 是否正在显示自有广告图片
    /// </summary>
    bool isShowMask = false;
    /// <summary>
    /// 是否正在显示视频转圈
    /// </summary>
    bool isShowVideoIcon = false;

    /// <summary>
    /// Name of the previously clicked button; getButtonName compares against it to detect a
    /// repeated click.
    /// </summary>
    public string lastBtnName = string.Empty;

    string lastVideoName = " ";


    static Evledex4Unity mInstance;

    AndroidJavaClass mAndroidAdClass;
    AndroidJavaClass mAndroidPayClass;
    AndroidJavaObject mAndroidGameObj;
    AndroidJavaObject mActivity;
    AndroidJavaObject mWindow;

    public static Evledex4Unity Instance
    {
        get
        {
            // Init runs once, on first access, and every call on the Android classes goes through
            // this one instance.
            if (mInstance == null)
            {
                mInstance = new Evledex4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Each handle is loaded only while still null, and the native init calls are skipped if the
    /// activity could not be read.
    /// </summary>
    void Init()
    {
        if (null == mAndroidAdClass)
        {
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        }
        if (null == mAndroidPayClass)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }
        if (mActivity == null)
        {
            // Disposes the UnityPlayer class handle after reading its static currentActivity
            // field.
            using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
            {
                mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        if (mAndroidAdClass != null && mActivity != null)
        {
            mAndroidAdClass.CallStatic("init", mActivity); //初始化
        }
        if (mAndroidPayClass != null && mActivity != null)
        {
            mAndroidPayClass.CallStatic("onCreate", mActivity); //初始化
        }
        if (mWindow == null && mActivity != null)
        {
            // 获取窗口
            mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
        }


        // The ad class receives the object name before the component is added. The component's
        // Awake then sets AdVedioCallBack.Instance, which ShowDelayFullScreen, CancelPauseAd and
        // HiddenVideoIcon depend on.
        GameObject go = new GameObject();
        go.name = "AdVedioCallBack";
        SetHandleName(go.name);
        go.AddComponent<AdVedioCallBack>();

        GameObject go1 = new GameObject();
        go1.name = "PayCallback";
        if (mAndroidPayClass != null)
        {
            mAndroidPayClass.CallStatic("setHandleName", go1.name); //初始化
        }
        go1.AddComponent<AdPayCallback>();
    }
    void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name); //设置回调脚本名字
    }

   


    public void ShowBanner(string position)
    {
        // When NoAds is 1 the method returns before logging; otherwise it only logs.
        if (PlayerPrefs.GetInt("NoAds", 0) == 1){
            return;
        }
        Debug.Log("+++ ShowBanner: " + position);
    }
    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner: ");
    }

    public void ShowFullScreenAd(string type)
    {
        // NoAds also suppresses full-screen ads, including delayed ones started by
        // AdVedioCallBack. ShowVideoAd has no such check.
        if (PlayerPrefs.GetInt("NoAds", 0) == 1)
        {
            return;
        }
        Debug.Log("+++ ShowFullScreenAd: " + type);
        mAndroidAdClass.CallStatic("showFullAd", mActivity, type); //显示全屏广告
    }
    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type); //显示视频广告
    }

    public void MoreGame()
    {
        Debug.Log("+++ MoreGame: ");
    }

    public void ExitGame()
    {
        Debug.Log("+++ ExitGame: ");
        if (mAndroidAdClass != null)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?"); //退出游戏，需要提示参数
        }
    }
    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    public void ShowVideoRewardDlg()
    {
        // Always reports 500, the same amount VideoCallBack adds.
        string msg = string.Format("Congratulations! Get rewards, Gold: {0}", 500);
        Toast(msg);
    }
    public void ShowDoubleSaleDlg(int gold)
    {
        string msg = string.Format("Congratulations! Get rewards, Gold: {0}", gold);
        Toast(msg);
    }

    /// <summary>
    /// Does nothing if the pay class handle is null; the purchase result arrives later at
    /// AdPayCallback.handleResult.
    /// </summary>
    public void Pay(int payid, string payStr)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            mAndroidPayClass.CallStatic("doCharge", payid, payStr); //支付
        }
    }

    /// <summary>
    /// Android系統顯示視頻圖標
    /// </summary>
    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        // Set before the native call so that CheckInVideoIconArea starts forwarding touches;
        // HiddenVideoIcon clears it.
        isShowVideoIcon = true;
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon()
    {
        Debug.Log("+++ HiddenVideoIcon()");
        // Also stops a pending AdVedioCallBack.Delay so the icon does not reappear 0.6 s later.
        AdVedioCallBack.Instance.CancelIcon();

        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }
    /// <summary>
    /// 1.回到主页
    /// 2.安卓系统回到游戏界面
    /// 3.锁屏界面重新解锁进入游戏
    /// 当起这只有两种广告，这个方法仅供参考
    /// </summary>
    /// <param name="type">0：回到主页或锁屏重新解锁，1：安卓系统切换回游戏界面</param>
    public void ShowVideoIcon(int type)
    {
        // Type 0 shows the icon; type 1 and any other value do nothing.
        if (0 == type)
        {
            ShowVideoIcon("doublereward_icon", "21", 0, 0, 0, 0, true);
        }
        else if (1 == type)
        {
        }
    }

    public void VideoCallBack()
    {
        // Adds 500 to the uint balance and saves it before any UI work, so the reward is kept
        // whichever scene is open.
        SingleTon.MyChar.m_dwMoney += 500u; SingleTon.MyChar.SaveMoney();
        // Only the shop scene gets its top bar refreshed and a popup; other scenes just log. Every
        // case then shows the toast.
        if(SingleTon.MyChar.m_pUI == GlobalData.GetUIScene<ShopUI>())
        {
            ((ShopUI)(SingleTon.MyChar.m_pUI)).SetTopUI();
            ((ShopUI)(SingleTon.MyChar.m_pUI)).OnGlobalPopup(GlobalData.g_MessageTemplateMgr.GetTemplate(81, SingleTon.MyChar.m_wLanguage) + " (" + string.Format(GlobalData.g_UITemplateMgr.GetTemplate(150, SingleTon.MyChar.m_wLanguage), 500) + ")", false, 0);
        }
        else
        {
            Debug.Log("+++ GAME'S message is null !!!");
        }

        ShowVideoRewardDlg();
    }
    //检查视频是否点击
    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon) return false;

        // Only the first touch is checked, and only on the frame it begins. Unity reports its
        // position in screen pixels, which are passed to the native class unchanged.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase.Equals(TouchPhase.Began))
        {
            float x = Input.GetTouch(0).position.x;
            float y = Input.GetTouch(0).position.y;
            // The native class decides the hit; a true result makes AdVedioCallBack.LateUpdate
            // start video ad "21".
            bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
            Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
            return flag;
        }

        return false;
    }

    /// <summary>
    /// 延迟显示编号为 adNumber 的广告
    /// </summary>
    /// <param name="adNumber">广告编号</param>
    public void ShowDelayFullScreen(string adNumber)
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen(adNumber);
    }

    /// <summary>
    /// 取消暂停广告切防止多次调用
    /// </summary>
    public void CancelPauseAd()
    {
        AdVedioCallBack.Instance.CancelPauseAd();
    }

    public void Pay(string payStr)
    {
        // Maps each product string to its native index; for example, "fishtank_2" becomes Pay(9,
        // "fishtank_2"). Unmatched strings start no charge.
        switch (payStr)
        {
            case "coin_10000":
                Pay(0,payStr);
                break;
            case "coin_25000":
                Pay(1, payStr);
                break;
            case "coin_50000":
                Pay(2, payStr);
                break;
            case "coin_100000":
                Pay(3, payStr);
                break;
            case "coin_250000":
                Pay(4, payStr);
                break;
            case "coin_500000":
                Pay(5, payStr);
                break;
            case "feed_100":
                Pay(6, payStr);
                break;
            case "feed_200":
                Pay(7, payStr);
                break;
            case "fishtank_1":
                Pay(8, payStr);
                break;
            case "fishtank_2":
                Pay(9, payStr);
                break;
            case "fishtank_3":
                Pay(10, payStr);
                break;
            case "fishtank_4":
                Pay(11, payStr);
                break;
            case "coinmhook_1":
                Pay(12, payStr);
                break;
            case "coinmhook_2":
                Pay(13, payStr);
                break;
            case "coinmhook_3":
                Pay(14, payStr);
                break;
            case "pack_30000":
                Pay(15, payStr);
                break;
        }
    }

    public bool getButtonName(GameObject temp)
    {
        string name = temp.name;

        // Compared before lastBtnName is updated, so clicking the same button twice in a row
        // triggers an ad. For example, Shop_btn followed by Shop_btn shows full-screen ad "16" on
        // the second click.
        if (lastBtnName.Equals(name))
        {
            ShowAd(name);
        }

        lastBtnName = name;

        Debug.Log("+++ Click "+name);
        //视频按钮一按就会把圈圈吃了，所以要是点击了就把图标隐藏
        if (name.Equals("Button_Release") || name.Equals("Button_Sell") || name.Equals("Button_add"))
        {
            HiddenVideoIcon();
        }

        // Any button except Pause_btn stops a delayed full-screen ad still waiting in
        // AdVedioCallBack.
        if (!name.Equals("Pause_btn"))
        {
            CancelPauseAd();
        }

        // Returns false for the more-game buttons and the four listed after them. Returns true for
        // the back buttons, after closing the banner, and for every other name.
        switch (name)
        {
			case "google_play_btn":
        case "Moregame_btn":
				case "Button_CallShop":
				case "Button_GoBASS":
                MoreGame();
                return false;

			case "GoBass":
			case "MultiBtn":
			case "CsBtn":
			case "SyncLoadBtn":

				return false;

            case "back_btn":
            case "MenuBackBtn":
                CloseBanner();
                return true;

            default:
                return true;
        }
    }

    public void ShowAd(string btnName)
    {
        // Only these three button names map to ads; any other name does nothing.
        switch (btnName)
        {
            case "Shop_btn":
                Evledex4Unity.Instance.ShowFullScreenAd("16");
                break;
            case "Aqua_btn":
                Evledex4Unity.Instance.ShowFullScreenAd("17");
                break;
            case "Fish_Book_btn":
                Evledex4Unity.Instance.ShowFullScreenAd("18");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// name is gameobj'name that user is pressed
    /// </summary>
    /// <param name="name"></param>
    public void ShowMyVideo(string name)
    {
        // The video is requested before the reward callback is set; the callback runs on a later
        // "1" message to AdVedioCallBack.handleResult.
        ShowVideoAd("29");

        AdVedioCallBack.Instance.SetCallback(Singleton<FHADs>.Instance.m_AdCombine.Combine_Reward_Complete);
        lastVideoName = name;
    }
    public void GetBuff()
    {
        // The current UI is cast to FightingUI, so this must only be called while that scene is
        // active; any other UI throws InvalidCastException.
        Singleton<FHPlatform>.Instance.AnalyticsLogScreen("ADBoat_Reward");
        GlobalData.ADLureEffect = true;
        ((FightingUI)SingleTon.MyChar.m_pUI).OpenTextPopup(GlobalData.g_UITemplateMgr.GetTemplate(58, SingleTon.MyChar.m_wLanguage) + "50%",
            string.Format(GlobalData.g_UITemplateMgr.GetTemplate(146, SingleTon.MyChar.m_wLanguage) +
            " : " + GlobalData.g_UITemplateMgr.GetTemplate(147, SingleTon.MyChar.m_wLanguage), 30), 0, true);
        SingleTon.MyChar.Save_AdViewCount();
    }

    public void ChangeButtonName(GameObject m_pRandomMcion)
    {
        // Requires a UILabel somewhere under the object; without one, label is null and the
        // assignment throws.
        UILabel label = m_pRandomMcion.GetComponentInChildren<UILabel>();
        label.text = "+5";
    }

    public void PrintName(GameObject temp)
    {
        FindScript(temp.transform);
    }

    /// <summary>
    /// Walks the hierarchy depth-first, handling root and then each child recursively; a null root
    /// ends that branch.
    /// </summary>
    void FindScript(Transform root)
    {
        if (root != null)
        {
            UILabel tempLab;

            if (root.gameObject.name.Equals("AdMcoin_Label"))
            {
                tempLab = root.gameObject.GetComponent<UILabel>();
                // Replaces every "1" in the text, so "+1" becomes "+5", and "10" would also become
                // "50".
                tempLab.text = tempLab.text.Replace("1", "5");
            }

            if (root.gameObject.name.Equals("AdCoin_Label"))
            {
                tempLab = root.gameObject.GetComponent<UILabel>();
                // Replaces each occurrence of "150"; for example, "+150" becomes "+500".
                tempLab.text = tempLab.text.Replace("150", "500");
            }

            foreach (Transform t in root)
            {
                FindScript(t);
            }
        }
    }
}
