/*
 * Creates one persistent CmBillingManager object the first time any instance of this component
 * wakes, and copies its two settings onto it.
 */
using UnityEngine;

public class CmBillingInitialize : MonoBehaviour {
	public bool DebugMode;
	public float TopPercent = 0.92f;

    /// <summary>
    /// Static, so it stays true across scene loads, and later copies of this component create
    /// nothing.
    /// </summary>
    static bool cmBillingInitialize = false;
    void Awake()
    {
        if (!cmBillingInitialize)
        {
            cmBillingInitialize = !cmBillingInitialize;
            GameObject instance = new GameObject("CmBillingManager");
            CmBillingManager manager = instance.AddComponent<CmBillingManager>();
            manager.DebugMode = DebugMode;
            manager.TopPercent = TopPercent;
            manager.InitBillingManager();
            DontDestroyOnLoad(instance);
        }
    }
}
