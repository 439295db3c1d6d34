/*
 * Bridges the Unity game to its Android Java activity. Awake keeps one surviving instance and
 * calls init, which fetches the current activity once and stores it in static fields. Each static
 * wrapper then calls a named Java method on that activity, or returns a fixed fallback when no
 * activity exists. The instance methods that take one string split delimiter-joined payloads and
 * pass the parts on to DealMgr, NetMgr or the scene and UI controllers. Platform state such as the
 * IP, the SDK version and the activity handle is static and shared by all callers.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and cleared on quit, so Instance() returns null before startup and
    /// after shutdown.
    /// </summary>
    private static Platform _instance;

    public static AndroidJavaClass jc;
    /// <summary>
    /// Stays null until init runs; every wrapper below checks it first, so calls made before init
    /// quietly do nothing or return their fallback.
    /// </summary>
    public static AndroidJavaObject currentActivity;

    /// <summary>
    /// Index 1 is scheduled as the daily reward message and index 2 as the login hint; the array
    /// length also sets how many notification ids cancleAllNotification cancels (0, 1, 2).
    /// </summary>
    public static string[] notification = {
        "Your energy is full,don't waste it!", "Soldier! Daily reward is here!", "Soldier! Don't be lazy.",
    };

    /// <summary>
    /// Holds the minimum until init asks the activity, so CanFacebook is false before init (7 &lt;
    /// 9).
    /// </summary>
    public static int AndroidSDKVersion = 7;
    public static int MIN_ANDROID_SDK_VERSION = 7;
    public static int FACEBOOK_MIN_ANDROID_SDK_VERSION = 9;
    /// <summary>
    /// Empty until init sets it to Var.INVALID_IP; HandleGetIp stores whatever the activity
    /// reports.
    /// </summary>
    public static string IP = "";

    public static bool HandledIP = false;

    /// <summary>
    /// Used as a regex pattern with IgnoreCase, so "FacebookSplit" in a payload also splits it.
    /// </summary>
    private string facebookSplit = "facebooksplit";
    private string goodsSplit = "goodssplit";

    /// <summary>
    /// Array position is the item id that GetSkuId returns, so reordering entries changes which
    /// item a product maps to; "sku_999_1" is id 8.
    /// </summary>
    private static readonly string[] SKU_ID = new string[] {
        "sku_199_0", "sku_499_0", "sku_999_0", "sku_1999_0", "sku_4999_0", "sku_9999_0",
        "sku_199_1", "sku_499_1", "sku_999_1", "sku_1999_1", "sku_4999_1", "sku_9999_1",
        "sku_499_2", "sku_999_2", "sku_799_2"
    };

    public static Platform Instance()
    {
        return _instance;
    }

    /// <summary>
    /// A duplicate is destroyed and returns before DeviceUtil.Init and init, so these run only for
    /// the first instance, which survives scene loads.
    /// </summary>
    void Awake() 
    {
		if (_instance == null) 
        {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		} 
        else 
        {
			Destroy (gameObject);
			return;
		}

        DeviceUtil.Init();

        init();
	}

    void OnApplicationQuit()
    {
        Destroy(gameObject);
        // Cleared after Destroy so Instance() returns null once the app is quitting.
        _instance = null;
        DebuggerUtil.LogInfo(" on applicaiton quit ");
    }

    public static bool CanFacebook()
    {
        return AndroidSDKVersion >= FACEBOOK_MIN_ANDROID_SDK_VERSION;
    }

    /// <summary>
    /// Only the first call with no activity creates the Java objects; the SDK query must come after
    /// currentActivity is assigned, or it gets MIN_ANDROID_SDK_VERSION. Every call resets the IP
    /// state.
    /// </summary>
    public static void init()
    {
        if (currentActivity == null)
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidSDKVersion = Platform.GetAndroidSdkVersion();
            Debug.LogError(" AndroidSdkVersion=" + AndroidSDKVersion + 
                " currenActivity is null=" + (currentActivity == null));
           
        }

      

        // Forces GetIP to ask the activity again rather than reuse an address from before this
        // call.
        IP = Var.INVALID_IP;
        HandledIP = false;
    }

    public void HandleGetIp(string ip)
    {
        IP = ip;
        // The IP update goes to the server only for a valid IP once logged in; HandledIP is read
        // here but never set in this class.
        if (Var.IsIPValid(IP) && !HandledIP && GameData.Instance().netData.loginState == LoginState.SUCCESS )
        {
            NetMgr.Instance().UpdateIpRequest();
        }
    }

    /// <summary>
    /// A valid cached IP is reused at once through HandleGetIp; otherwise the activity is asked,
    /// and with no activity nothing happens.
    /// </summary>
    public void GetIP()
    {
        if (Var.IsIPValid(IP))
        {
            HandleGetIp(IP);
        }
        else if (currentActivity != null)
        {
            currentActivity.Call("internalGetIp");
        }
    }

    /// <summary>
    /// The payload is the id and a second value joined by facebookSplit, e.g. "42facebooksplitxyz"
    /// gives ["42", "xyz"]; both parts are passed to DealMgr in that order.
    /// </summary>
    public void OnFacebookLink(string facebook_id_token)
    {

        string _strSplit = facebookSplit;
        string[] _items = System.Text.RegularExpressions.Regex.Split(facebook_id_token, _strSplit, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        DealMgr.Instance().FacebookLink(_items[0], _items[1]);
        Debug.Log(" facebook link, id=" + _items[0]);
    }

    public void OnFacebookUnlink(string facebook_id_token)
    {
        string _strSplit = facebookSplit;
        string[] _items = System.Text.RegularExpressions.Regex.Split(facebook_id_token, _strSplit, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        DealMgr.Instance().FacebookUnlink(_items[0], _items[1]);
        Debug.Log(" facebook unlink, id=" + _items[0]);
    }

    /// <summary>
    /// The payload holds four parts joined by goodsSplit in the order product id, package name,
    /// token, payload; BuyPurchaseItem takes them with the package name first.
    /// </summary>
    public void VertifyPurchase(string goodsInfo)
    {

        string _strSplit = goodsSplit;
        string[] _items = System.Text.RegularExpressions.Regex.Split(goodsInfo, _strSplit, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        string _productId = _items[0];
        string _packageName = _items[1];
        string _token = _items[2];
        string _payLoad = _items[3];
        // The purchase is forwarded only once logged in; in any other state it is logged but not
        // sent to DealMgr.
        if (GameData.Instance().netData.loginState == LoginState.SUCCESS)
        {
            DealMgr.Instance().BuyPurchaseItem(_packageName, _productId, _token, _payLoad, true);
        }
        Debug.Log("vertify purchase : productId=" + _productId + " packageName=" + _packageName);

    }

    //aquire imapp item id
    public static int GetSkuId(string productId)
    {
        int itemId = -1;
        for (int i = 0; i < SKU_ID.Length; ++i)
        {
            if (productId.Equals(SKU_ID[i]))
            {
                itemId = i;
                break;
            }
        }

        return itemId;
    }

    /// <summary>
    /// Does nothing when the player turned notifications off; otherwise both notifications are
    /// scheduled with delay 0 and the same daily flag.
    /// </summary>
    public static void SetNotification()
    {
        bool openNotification = GameData.Instance().settingData.notificationOn;

        if (!openNotification)
        {
            return;
        }

        bool daily = GameData.Instance().playerData.other_data.HasDailyBounsNotGet();

        // daily reward
        setNotification(Notification.DailyReward, daily, 0, "", notification[1]);

        // hint login
        setNotification(Notification.HintLogin, daily, 0, "", notification[2]);


    }

    public void OnBack()
    {
        Debug.Log(" on back  screen");
        // Back presses go to whatever scene controller GameMgr currently holds.
        GameMgr.Instance().M_CurSceneCtr.OnBack();
    }

    public void OnFullScreen_Close()
    {
        Debug.Log(" on close full screen");
        // Acts only while the exit dialog is visible; otherwise closing the full-screen ad changes
        // no UI.
        if (UIMgr2D.Instance().dlgPanelCtr.exitDlgCtr.M_IsVisible)
        {
            UIMgr2D.Instance().dlgPanelCtr.exitDlgCtr.OnLayOut_CloseAD();
        }
    }

	public static void ConsumePurchase(string productId)
	{
		if (currentActivity != null)
		{
			currentActivity.Call("internalConsumePurchase", productId);
		}
	}

    public static void ConsumePurchaseAll()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalConsumePurchaseAll");
        }
    }

   
    public static void FacebookShare(int id, string title, string dsp, string addDsp)
    {

        Debug.Log(" facebook share");
        if (currentActivity != null)
        {
            currentActivity.Call("internalFacebookShare", id, title, dsp, addDsp);
        }
    }

    public static void TwitterShare()
    {
        Debug.Log(" twitter share");
        if (currentActivity != null)
        {
            currentActivity.Call("internalTwitterShare");
        }
    }

    public static void FacebookLink()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalFacebookLink");
        }
    }

    public static void FacebookUnlink()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalFacebookUnlink");
        }
    }

    public static bool IsOnline()
    {
        if (currentActivity != null)
        {
            // Without an activity this reports offline, unlike isNetAvaliable, which reports true.
            return currentActivity.Call<bool>("internalIsOnline");
        }

        return false;
    }

    public static long GetOnlineTime()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<long>("internalOnlineTime");
        }

        return 0;
    }

    public static void ShowInterstitialAd()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("showAdInterstitial");
        }
    }

    public static void Billing(int id)
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalBilling", id);
        }
    }

    /// <summary>
    /// Checks the game's own ad-free flag in GameData, not the activity's IsAdsFree answer.
    /// </summary>
    public static void ShowFeatureView()
    {
        if (GameData.Instance().IsAdFree())
        {
            return;
        }

        if (currentActivity != null)
        {
            currentActivity.Call("internalShowFeatureView");
        }
    }

    public static void HideFeatureView()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalHideFeatureView");
        }
    }

    public static void ShowMoreGames()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalMoreGames");
        }

    }

    public static void Rating()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalRating");
        }
    }

    public static void UpdateVersion()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalUpdateVersion");
        }
    }

    public static bool IsFullScreenSmallReady()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<bool>("internalIsFulScreenSmallReady");
        }

        return false;
    }

    public static string GetPhoneModel()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<string>("getModel");
        }

        return "";
    }


    public static bool IsAdsFree()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<bool>("internalIsAdsFree");
        }

        return false;
    }

    /// <summary>
    /// The timing and bonus queries return -1 with no activity (GetBonusAlreadyGet returns 0), so
    /// callers can tell a missing bridge from a real value.
    /// </summary>
    public static long GetTimeLeft()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<long>("internalGetTimeLeft");
        }

        return -1;
    }

    public static long GetServerTime()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<long>("internalGetServerTime");
        }

        return -1;
    }
	// NOTICE used to hid fake loading
	public static void HideFakeLoading()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("internalHideFakeLoading");
		}
	}

    public static bool IsFullScreenSmallShowing()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<bool>("internalIsFullScreenSmallShowing");
        }

        return false;
    }
    
    /// <summary>
    /// Skipped entirely when ad-free; otherwise the analytics event with value 1 is logged even
    /// with no activity, and ShowFullScreenSmall logs value 2.
    /// </summary>
    public static void ShowFullScreenExitSmall()
    {
        if (GameData.Instance().IsAdFree())
        {
            return;
        }

        if(currentActivity != null)
        {
            currentActivity.Call("internalShowFullScreenExitSmall");
        }

        Flurry.FlurryLogEvent(Flurry.VIEW_ADS_SHOW, 1);
    }

    

    public static void ShowFullScreenSmall()
    {
        if (GameData.Instance().IsAdFree())
        {
            return;
        }

        if(currentActivity != null)
        {
            currentActivity.Call("internalShowFullScreenSmall");
        }
        Flurry.FlurryLogEvent(Flurry.VIEW_ADS_SHOW, 2);
    }

    // full screen small hid
    public static void HideFullScreenSmall()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalHideFullScreenSmall");
        }

    }

    //--daily bonus logic
    public static int GetBonusDayCount()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<int>("internalGetBonusDayCount");
        }

        return -1;

    }

    public static void SetBonusDay()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalSetBonusDay");
        }

    }

    public static int GetBonusAlreadyGet()
    { 
        if (currentActivity != null)
        {
            return currentActivity.Call<int>("internalGetBonusAlreadyGet");
        }

        return 0;
    }

    /// <summary>
    /// Called by init after currentActivity is set; before that it returns the minimum version.
    /// </summary>
    public static int GetAndroidSdkVersion()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<int>("internalSdkVersion");
        }

        return MIN_ANDROID_SDK_VERSION;

    }
	// name:setNotification
	// desp:设置一个通知,
	// param: message,String 消息,
	//		  delay int 时间延迟
	// return :no

    public static void setNotification(Notification nt, bool hasGetReward, long delay, string title, string message)
    {
        if (currentActivity != null)
        {
            int daily=1;
            if(hasGetReward)
            {
                daily=1;
            }
            else
            {
                daily=0;
            }

            currentActivity.Call("internalSetNotification", (int)nt, daily, delay, "3D Pool", message);

        }

    }

    // name:cancleNotification
    // msg:id
    // desp:取消一个设置的通知
    // param: no
    // return :no
    public static void cancleNotification(int id)
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalCancelNotification", id);
        }
    }

    // cancle all notification
    public static void cancleAllNotification()
    {
        if (currentActivity != null)
        {

            for (int i = 0; i < notification.Length; i++)
            {
                cancleNotification(i);
            }

        }
    }
	// name:showNotSupport
	// msg:
	// desp:显示不支持的通知
	// param: no
	// return :no
	public static void showNotSupport()
    {
		if (currentActivity != null)
		{
			currentActivity.Call("internalShowNotSupport");
		}
	}

    // name:showNotDaily
    // msg:
    // desp:显示daily通知
    // param: no
    // return :no
    public static void showNotDaily()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowNotDaily");
        }
    }

	
	// name:showNotNetwork
	// msg:
	// desp:显示无网络
	// param: no
	// return :no
	public static void showNotNetwork()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowNotNetwork");
        }
	}

    // name:showReload
    // msg:
    // desp:显示reload界面
    // param: no
    // return :no
    public static void showReload()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowReload");
        }
    }
	
	// name:showSpecial
	// msg:
	// desp:显示special通知
	// param: no
	// return :no
	public static void showSpecial()
    {
		if (currentActivity != null)
		{
			currentActivity.Call("internalShowSpecial");
		}
	}
	
	// name:hideSplash
	// msg:
	// desp:隐藏slash通知
	// param: no
	// return :no
	public static void hideSplash()
    {
		if (currentActivity != null)
		{
			currentActivity.Call("internalHideSplash");
        }
    }

    // name:isNetAvaliable
    // msg:
    // desp:是否有网络
    // param: no
    // return :bool
    public static bool isNetAvaliable()
    {
        if(currentActivity != null)
        {
            return currentActivity.Call<bool>("internalIsNetAvaliable");
        }

        return true;
    }

	// call Platform method to flurry log event
	public static void FlurryLogEvent(int type, int value)
	{
		if (currentActivity != null)
		{
			currentActivity.Call("flurryLogEvent", type, value);
		}
	}
}
