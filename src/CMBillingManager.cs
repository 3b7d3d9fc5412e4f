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
    }

    public bool BillingForever(string index)
    {
        return true;
    }

    public void MoreGame()
    {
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
    }

    public bool MusicSwitch()
    {
        bMusicEnabled = !bMusicEnabled;
        PlayerPrefs.SetInt("music", bMusicEnabled ? 1 : 0);
        return bMusicEnabled;
    }

    private void InitializeApp()
    {
        Mv360Android.Instance.ShowAdvertisement((int)((float)Screen.height * TopPercent), DebugMode);
    }



    private void MusicEnabled()
    {
        bMusicEnabled = !(PlayerPrefs.GetInt("music", 0) == 0);
    }

    public delegate void BillingCallback(string index, int code);
}
