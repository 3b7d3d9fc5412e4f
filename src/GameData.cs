/*
 * Keeps the highest unlocked level in memory and in PlayerPrefs, read once when the static
 * instance is built and starting at 1.
 */
using UnityEngine;

public class GameData {
    private const string LEVEL_PRE = "level";

    public static GameData Instance = new GameData();

    public int unlockNow;

    private GameData() {
        initData();
    }

    private void initData() {
        unlockNow = PlayerPrefs.GetInt(LEVEL_PRE, 1);
    }


    public bool isUnlock(int level) {
        Debug.Log("level " + level + " unlock :" + (unlockNow >= level));
        return unlockNow >= level;
    }

    public void setUnlock(int level) {
        Debug.Log("unlock level " + (level + 1));
        // Only raises the value: with unlockNow at 3, setUnlock(3) stores 4 and setUnlock(1)
        // changes nothing.
        if (level + 1 > unlockNow) {
            unlockNow = level + 1;
            PlayerPrefs.SetInt(LEVEL_PRE, level + 1);
        }
    }
}
