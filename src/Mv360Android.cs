/*
 * Bridges Unity to a second Java class on Android and adds banner and interstitial calls that take
 * a test flag. Each method takes the current Unity activity from UnityPlayer, posts a runnable to
 * the Android UI thread, and there calls one static Java method with the activity as the first
 * argument.
 */
using UnityEngine;

public class Mv360Android : MonoBehaviour
{
    /// <summary>
    /// Passed as the banner id in every showAdvertisement call.
    /// </summary>
    const string BannerSpaceId = "YOUR_BANNER_SPACE_ID";
    const string InterstitialId = "YOUR_INTERSTITIAL_ID";
	private static Mv360Android _instance;
	public static Mv360Android Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Mv360Android();
			}
			return _instance;
		}
	}


    /// <summary>
    /// Built once with the singleton and shared by all the calls.
    /// </summary>
    AndroidJavaClass klass = new AndroidJavaClass("com.syrizo.util.Mv360Unity");

	public void InitializeApp()
	{
	    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	    curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
	    {
	        klass.CallStatic("initializeApp", curActivity);
	    }));
	}

	public void DestroyApp()
	{
	    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	    curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
	    {
	        klass.CallStatic("destroyApp", curActivity);
	    }));
	}

	public void ShowMoreGames()
	{
	    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
	    curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
	    {
	        klass.CallStatic("viewMoreGames", curActivity);
	    }));
	}

	public void ShowAdvertisement(int topMarginPixel, bool isTest)
	{
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
	    {
	        // isTest is passed as the int 1 or 0, after the margin and the banner id.
	        klass.CallStatic("showAdvertisement", curActivity, topMarginPixel, BannerSpaceId, isTest ? 1 : 0);
	    }));
	}

    public void ShowInterstitial(bool isTest)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            // Uses the same test flag convention as the banner, 1 for true and 0 for false, passed
            // after the interstitial id.
            klass.CallStatic("showInterstitial", curActivity, InterstitialId, isTest ? 1 : 0);
        }));
    }
}
