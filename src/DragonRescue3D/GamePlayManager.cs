/*
 * Runs one level: it loads the stored score and sound setting, starts the background music, and
 * decides when the level is won or lost. Blocks call UpdateStatus after each removal; a coroutine
 * waits four seconds, then counts dragons and checks whether any block still has a same-tag
 * neighbour. Either outcome spawns an EndLvlMsg and sets _finishedLevel, after which further
 * status updates are ignored.
 */
using UnityEngine;
using System.Collections;

namespace DragonRescue3D
{
	public class GamePlayManager : MonoBehaviour 
	{
		ScoreBoard _scoreBoard;
		
		bool _finishedLevel;
		
		public EndLvlMsg _msgPrefab;
		
		public AudioClip _backgroundMusic;

        public GameObject Rocket;
		
		bool _updatingStatus;
		
		void Start()
		{
			_scoreBoard = FindObjectOfType(typeof(ScoreBoard)) as ScoreBoard;
			
			if (_scoreBoard != null)
			{
				// A first run stores 0, so that AddScore can read the key later.
				if (PlayerPrefs.HasKey("DragonRescue3D.Score"))
				{
					int storedScore = PlayerPrefs.GetInt("DragonRescue3D.Score");
					_scoreBoard.SetScore(storedScore);
				}
				else
				{
					_scoreBoard.SetScore(0);
					PlayerPrefs.SetInt("DragonRescue3D.Score", 0);
				}
			}

            // IsSoundActive reads 0 when the key is missing, so sound starts paused until
            // ActivateSounds(true) is called.
            AudioListener.pause = !IsSoundActive;
			
			audio.clip = _backgroundMusic;
			audio.Play();

            CmBillingManager.Instance.ShowInterstitial();
		}
		
		/// <summary>
		/// Updates the play area card. If there are no remaining dragons on the play area, show win message.
		/// If there are no remaining blocks which can be removed and there are still dragons remaining, show lose message.
		/// </summary>
		public void UpdateStatus()
		{
            // Ignored once the level has ended; a pending check starts again, so it counts from the
            // last change and rapid taps still run only one check.
            if (gameObject.activeInHierarchy && !_finishedLevel)
            {			
                // Stopping by name works because the coroutine is started with the same string
                // name.
                if (_updatingStatus) StopCoroutine("UpdateStatusCR");
			    StartCoroutine("UpdateStatusCR");
            }
		}

        IEnumerator UpdateStatusCR()
        {
            _updatingStatus = true;
            yield return new WaitForSeconds(4.0f);

            Object[] blocks = FindObjectsOfType(typeof(DestructibleBlock));
            Object[] remainingDragons = FindObjectsOfType(typeof(Dragon));

            bool matchingBlocksRemaining = false;

            foreach (DestructibleBlock block in blocks)
            {
                if (block.FindAdjacentBlocks().Count > 0)
                {
                    matchingBlocksRemaining = true;
                    break;
                }
            }
			
			// With no dragons left the level is won, whatever blocks remain.
			if (remainingDragons.Length == 0)
			{
				_finishedLevel = true;
				
				Vector3 msgPos = new Vector3(transform.position.x, transform.position.y, -6.5f);
				EndLvlMsg endLvlOptions = Instantiate(_msgPrefab, msgPos, transform.rotation) as EndLvlMsg;								
				audio.Stop();
				endLvlOptions.ShowLevelSucceeded();				
			}
			else if (!matchingBlocksRemaining && blocks.Length > 0 && this.Rocket == null)
			{
				_finishedLevel = true;
				
				Vector3 msgPos = new Vector3(transform.position.x, transform.position.y, -6.5f);
				EndLvlMsg endLvlOptions = Instantiate(_msgPrefab, msgPos, transform.rotation) as EndLvlMsg;					
				audio.Stop();
				endLvlOptions.ShowLevelFailed(remainingDragons.Length);
			}
            _updatingStatus = false;
        }
		
		public void AddScore(int score)
		{
			// Adds to the stored total, not to the board: a stored 120 plus 10 saves and shows
			// 130.
			int newScore = PlayerPrefs.GetInt("DragonRescue3D.Score") + score;
			PlayerPrefs.SetInt("DragonRescue3D.Score", newScore);
			
			_scoreBoard.SetScore(newScore);
		}

        public void ActivateSounds(bool playSounds)
        {
            if (playSounds)
            {
                PlayerPrefs.SetInt("DragonRescue3D.Sound", 1);
                AudioListener.pause = false;
            }
            else
            {
                PlayerPrefs.SetInt("DragonRescue3D.Sound", 0);
                AudioListener.pause = true;
            }
        }

        public bool IsSoundActive
        {
            get
            {
                bool isActive = false;
                int soundSetting = PlayerPrefs.GetInt("DragonRescue3D.Sound");
                if (soundSetting == 1)
                {
                    isActive = true;
                }
                else
                {
                    isActive = false;
                }

                return isActive;
            }
        }
	}
}
