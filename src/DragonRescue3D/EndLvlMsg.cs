/*
 * Shows the end-of-level text on its TextMesh, plays a success or failure clip, and shows only the
 * button that fits the outcome.
 */
using UnityEngine;

namespace DragonRescue3D
{
    public class EndLvlMsg : MonoBehaviour
    {
        public GameObject NextLevelBtn;
        public GameObject RestartLevelBtn;

        public AudioClip _levelFailed;
        public AudioClip _levelComplete;

        public void ShowLevelSucceeded()
        {
            TextMesh textMesh = GetComponent(typeof(TextMesh)) as TextMesh;

            audio.clip = _levelComplete;
            audio.Play();

            textMesh.text = "关卡完成!\n 所有幼龙被拯救!";

            NextLevelBtn.SetActive(true);
            RestartLevelBtn.SetActive(false);
            // Records the next scene index as unlocked, so finishing scene 2 unlocks level 3.
            GameData.Instance.setUnlock(Application.loadedLevel);
        }

        public void ShowLevelFailed(int remainingDragons)
        {
            TextMesh textMesh = GetComponent(typeof(TextMesh)) as TextMesh;

            audio.clip = _levelFailed;
            audio.Play();

            // {0} is filled with the number of dragons still in play.
            textMesh.text = string.Format("游戏结束!\n{0}只龙没有获救", remainingDragons);

            RestartLevelBtn.SetActive(true);
            NextLevelBtn.SetActive(false);
        }
    }

}
