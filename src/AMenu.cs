/*
 * Bridges Unity code to Android Java, using static calls on the Java class named in javaClass to
 * show ads and banners and to hide loading, and keeping one stored callback that receives the
 * reward result when onRewardSuccess or onRewardFailed is invoked. CreateInstance builds one
 * persistent AMenu object and reads the ad counter from Java. Start caches the Unity activity and
 * application context, which the clipboard and toast helpers need, so those helpers depend on
 * Start having run on Android. Each frame, Update copies crouch and review state into Animator's
 * static fields, deactivates fixed UI objects found by path and moves one more.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AMenu : MonoBehaviour
{
    public void skip_reward()
    {
    }

    public void give_reward()
    {
    }

    /// <summary>
    /// delay_time goes straight to the static Java method post_show_ad, and nothing on the Unity
    /// side waits.
    /// </summary>
    public void show_interstitial(long delay_time)
    {

        AndroidJavaClass ajc = new AndroidJavaClass("com.google.toponsdk.InterstitialAd");
        ajc.CallStatic("post_show_ad",delay_time);
    }

    public void show_video(long delay_time)
    {
        AndroidJavaClass ajc = new AndroidJavaClass("com.google.toponsdk.InterstitialVideoAd");
        ajc.CallStatic("post_show_ad", delay_time);
    }

    private void Start()
    {
        // These fields are filled only on Android and stay null elsewhere, which is why
        // ToAndroidClipBoard checks the platform before using them.
        if (Application.platform == RuntimePlatform.Android)
        {
            UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        }

        // This runs on every platform because it sits outside the Android check.
        Screen.SetResolution(1280, 720, true);
    }
    private string toastString;
	private string input;
	private AndroidJavaObject currentActivity;
	private AndroidJavaClass UnityPlayer;
	private AndroidJavaObject context;

    /// <summary>
    /// Holds the millisecond timestamp of the last call to delay_time_method that returned true. It
    /// starts at 0, so the first call passes for any ordinary delay.
    /// </summary>
    private long old_time;
    /// <summary>
    /// Only CreateInstance sets this, and later calls do nothing while it is non-null.
    /// </summary>
    public static AMenu mInstance = null;
    public static float sttime;
    /// <summary>
    /// Stays 1 until CreateInstance replaces it with the value from getAdsCtr.
    /// </summary>
    public static int ads_ctr=1;
    public static string javaClass = "gamelib.GameApi";
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            GameObject go = new GameObject("AMenu");
            mInstance = go.AddComponent<AMenu>();

            DontDestroyOnLoad(go);

            sttime = Time.realtimeSinceStartup;

            ads_ctr = mInstance.callIntJavaMethod("getAdsCtr", new object[0]);
            Debug.LogError("AMenu - CreateInstance - adsctr = " + ads_ctr);

        }
    }
    

    public void ToAndroidClipBoard(string s)
	{
		if (Application.platform == RuntimePlatform.Android) {
			input = s;
			// The text is stored in a field first because the runnable takes no arguments and
			// reads input later, when it runs on the UI thread.
			currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (toClipBoardOnUiThread));
		}
	}
	private void toClipBoardOnUiThread()
	{
		AndroidJavaClass clsContext= new AndroidJavaClass("android.content.Context");
		AndroidJavaObject objFieldClipBoardService = clsContext.GetStatic<AndroidJavaObject>("CLIPBOARD_SERVICE");
	
		AndroidJavaObject service =  currentActivity.Call<AndroidJavaObject>("getSystemService",objFieldClipBoardService);

		AndroidJavaClass clipData = new AndroidJavaClass("android.content.ClipData");
		// The first argument is the clip label and input is the copied text.
		AndroidJavaObject text = clipData.CallStatic<AndroidJavaObject>("newPlainText","deltaBit",input);
		service.Call("setPrimaryClip",text);

		showToastOnUiThread("Copied to clipboard:" + input);
	}

	public void showToastOnUiThread(string toastString)
	{  
		// The text is handed off through a field the same way, so a second call made before the
		// runnable runs replaces the text shown.
		this.toastString = toastString;
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
	}  

	private void showToast()
	{
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
		AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
		toast.Call("show");
	}
    private string[] control_game_obj_names = new string[] { "Shop_001"};

    //param : delay time (ms)
    private bool delay_time_method(long delay_time)
    {
        // Ticks are 100 ns, so this gives milliseconds. For example, with old_time 1000, a call at
        // 1600 with delay 500 gives 600 > 500, returns true and stores 1600, and a call at 1900
        // then gives 300 and returns false.
        long now_time = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        if (now_time - old_time > delay_time)
        {
            old_time = now_time;
            return true;
        }
        return false;
    }

    private bool isDebug = false;

    private void showLog(string msg)
    {
        isDebug = true;
        if (isDebug)
        {
            Debug.LogError(msg);
        }
    }

    /// <summary>
    /// Runs every frame, so any of these objects that is enabled again gets hidden on the next
    /// frame.
    /// </summary>
    public void Update()
    {
        // This is false whenever Character.mInstance is null.
        Animator.record_isCrouch = Yandere.Character.mInstance != null && Yandere.Character.mInstance.isCrouch;
        Debug.logger.logEnabled = true;
        Animator.is_review = is_review();
        // is_review returns true, so crouch is cleared on every frame it is set.
        if (is_review() && Yandere.Character.mInstance != null && Yandere.Character.mInstance.isCrouch)
        {
            Yandere.Character.mInstance.isCrouch = false;
        }

        if (is_review())
        {
            set_obj_disable("Canvas/Game/Joypad/PadX");
        }

        // GameObject.Find returns only active objects, so after hiding these lookups yield null
        // until the objects are reactivated.
        set_obj_disable("Canvas/SetupMenu/Button39");
        set_obj_disable("Canvas/Game/Button8");
        set_obj_disable("Canvas/Game/Button7");


        // Runs every frame, so the movement keeps adding up while the object is active.
        set_obj_location("characterUI/FukidasiImage");
    }

    public void set_obj_disable(string obj_path)
    {
        GameObject t_obj = GameObject.Find(obj_path);
        if (t_obj != null)
        {
            t_obj.SetActive(false);
        }
    }



    public static bool is_review()
    {
        return true;
    }

    

    
    /// <summary>
    /// Each helper creates a new AndroidJavaClass for javaClass and calls the named static method
    /// with pms as its arguments.
    /// </summary>
    public void callVoidJavaMethod(string method, object[] pms)
    {
        AndroidJavaClass currActivity = new AndroidJavaClass(javaClass);
        if (currActivity == null)
            return;
        currActivity.CallStatic(method, pms);
    }

    public bool callBoolJavaMethod(string method, object[] pms)
    {
        AndroidJavaClass currActivity = new AndroidJavaClass(javaClass);
        return currActivity != null && currActivity.CallStatic<bool>(method, pms);
    }

    public int callIntJavaMethod(string method, object[] pms)
    {
        AndroidJavaClass currActivity = new AndroidJavaClass(javaClass);
        if (currActivity == null)
            return 0;
        return currActivity.CallStatic<int>(method, pms);
    }

    /// <summary>
    /// Holds a single pending reward callback. showVideo and showVideoMsg overwrite it, so an
    /// earlier callback that was never answered is dropped.
    /// </summary>
    private Action<bool> callAction;

    /// <summary>
    /// The callback is invoked and then cleared, so it fires at most once, and a later result with
    /// nothing pending does nothing.
    /// </summary>
    public void onRewardSuccess()
    {
        if (callAction != null)
        {
            callAction(true);
        }
        callAction = null;
    }

    public void onRewardFailed()
    {
        if (callAction != null)
        {
            callAction(false);
        }
        callAction = null;
    }

    public void showCenterAd()
    {
        callVoidJavaMethod("postShowInter", new object[0]);
    }

    public void showVideo(Action<bool> callback)
    {
        callAction = callback;
        callVoidJavaMethod("postShowVedio", new object[0]);
    }

    /// <summary>
    /// The Java side decides from adPoint, and showRateCenter shows the interstitial only when this
    /// returns true.
    /// </summary>
    public bool rateShowCenter(int adPoint)
    {
        return callBoolJavaMethod("rateShowAds", new object[] { adPoint });
    }

    public void showRateCenter(int adPoint)
    {
        if (rateShowCenter(adPoint))
        {
            showCenterAd();
        }
    }

    public void showVideoMsg(string msg, Action<bool> callback)
    {
        callAction = callback;
        callVoidJavaMethod("postShowVedioMsg", new object[] { msg });
    }

    public void removeBanner()
    {
        callVoidJavaMethod("postRemoveBanner", new object[0]);
    }

    public void addBanner()
    {
        callVoidJavaMethod("postReShowBanner", new object[0]);
    }

    public void hideLoading()
    {
        callVoidJavaMethod("postHideLoading", new object[0]);
    }
    public void set_obj_location(string obj_path)
    {
        var target = GameObject.Find(obj_path);
        if (target != null)
        {
            // Local move of (1,1,1) × deltaTime × 5000. At 60 fps, deltaTime ≈ 0.0167, so that is
            // about 83 units per axis each frame.
            target.transform.Translate(new Vector3(1, 1, 1) * Time.deltaTime * 5000, Space.Self);
        }
    }
}
