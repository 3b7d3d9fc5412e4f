/*
 * Hides the lock graphic of each unlocked level at start, and shows a tip for two seconds when
 * ShowLock is called.
 */
using UnityEngine;
using System.Collections;

public class LevelUnlock : MonoBehaviour {
    public GameObject[] unlockTex;
    public GameObject unlockTips;
	// Use this for initialization
	void Start () {
        int unlockNum = GameData.Instance.unlockNow;
        Debug.Log("unlockNow " + unlockNum);
        for (int i = 0; i < unlockNum; ++i) {
            if(unlockTex.Length > i && unlockTex[i] != null) {
                // Inside the loop i is always below unlockNum, so this deactivates the object;
                // entries from index unlockNum on keep their scene state.
                unlockTex[i].SetActive(!(unlockNum > i));
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void ShowLock() {
        StartCoroutine(ShowLockNow());
    }


    IEnumerator ShowLockNow() {
        unlockTips.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        unlockTips.SetActive(false);
    }
}
