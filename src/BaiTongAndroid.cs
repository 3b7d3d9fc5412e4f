/*
 * Bridges Unity to a Java class on Android through a lazily created singleton. Each public method
 * takes the current Unity activity from UnityPlayer, posts a runnable to the Android UI thread,
 * and there calls one static Java method with that activity as the first argument. The calls
 * return at once, and the Java work runs later on the UI thread.
 */
using UnityEngine;
 
public class BaiTongAndroid
{
	private static BaiTongAndroid _instance;
	public static BaiTongAndroid Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new BaiTongAndroid();
			}
			return _instance;
		}
	}


    /// <summary>
    /// Created when the singleton is first constructed and reused by every method.
    /// </summary>
    AndroidJavaClass klass = new AndroidJavaClass("com.syrizo.util.BaiTongUnity");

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

	/// <summary>
	/// topMarginPixel is captured by the lambda and passed unchanged as the second Java argument.
	/// </summary>
	public void ShowAdvertisement(int topMarginPixel)
	{
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
	    {
	        klass.CallStatic("showAdvertisement", curActivity, topMarginPixel);
	    }));
	}
}
