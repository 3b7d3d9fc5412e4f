using UnityEngine;

namespace DragonRescue3D
{
	/// <summary>
	/// The score popup: adds its points once when it appears, then goes away.
	/// </summary>
	public class ScoreAddition : MonoBehaviour 
	{
		public int _points;
		float _lifeTime = 1;
		
		void Start()
		{
			GamePlayManager gamePlayManager = FindObjectOfType(typeof(GamePlayManager)) as GamePlayManager;
			gamePlayManager.AddScore(_points);
			Destroy(gameObject, _lifeTime);
		}
	}

}
