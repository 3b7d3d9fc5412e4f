/*
 * Bridges the game to a native Android billing class and an ad helper, and keeps a music on/off
 * flag in PlayerPrefs. InitBillingManager must run first: it sets Instance, shows ads and loads
 * the flag. Purchase replies arrive through OnBillingResult and go to payCallback.
 */
using UnityEngine;

public class CmBillingManager : MonoBehaviour
{
    public static CmBillingManager Instance;

    public BillingCallback payCallback;

    [HideInInspector]
    public bool DebugMode;

    [HideInInspector]
    public float TopPercent;


    private bool bMusicEnabled;

    AndroidJavaClass klass = new AndroidJavaClass("com.syrizo.util.CmBillingUnity");

    public bool BMusicEnabled
    {
        get
        {
            return bMusicEnabled;
        }
    }

    void Update ()
    {
	}

    public void InitBillingManager()
    {
        Instance = this;
        InitializeApp();
        MusicEnabled();

    }

    public void Billing(string index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // The native billing call is queued on the Android UI thread, not run on Unity's thread.
        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            // The service answers "index|code" to OnBillingResult on this object.
            klass.CallStatic("billing", curActivity, index);
        }));
    }

    public bool BillingForever(string index)
    {
        return klass.CallStatic<bool>("billingForever", index);
    }

    public void MoreGame()
    {
        Mv360Android.Instance.ShowMoreGames();
    }

    public void ShowInterstitial()
    {
        Mv360Android.Instance.ShowInterstitial(DebugMode);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    private void OnBillingResult(string result)
    {
        Debug.Log("BillingResult=" + result);
        string[] answer = result.Split('|');
        if (payCallback != null)
        {
            // A reply of "3|0" gives index "3" and code 0; a reply without '|' throws when reading
            // answer[1].
            payCallback(answer[0], int.Parse(answer[1]));
        }
    }

    public bool MusicSwitch()
    {
        bMusicEnabled = !bMusicEnabled;
        // Saved as 1 or 0 so MusicEnabled restores it at the next init.
        PlayerPrefs.SetInt("music", bMusicEnabled ? 1 : 0);
        return bMusicEnabled;
    }

    private void InitializeApp()
    {
        // Offset in pixels: a height of 1920 with TopPercent 0.1 gives 192.
        Mv360Android.Instance.ShowAdvertisement((int)(Screen.height * TopPercent), DebugMode);
    }



    private void MusicEnabled()
    {
        // With no saved key the default is 0, so music starts off.
        bMusicEnabled = !(PlayerPrefs.GetInt("music", 0) == 0);
    }

    public delegate void BillingCallback(string index, int code);
}
