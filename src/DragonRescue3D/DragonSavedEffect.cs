/*
 * Floats upward by 0.05 units each frame and destroys itself 3 seconds after waking.
 */
using UnityEngine;

namespace DragonRescue3D
{
	public class DragonSavedEffect : MonoBehaviour 
	{
		AudioClip _SavedClip;
		float _speed = 0.05f;
		float _lifeTime = 3;
		
		void Awake()
		{
			Destroy(gameObject, _lifeTime);
		}
		
		void Update()
		{
            transform.Translate(Vector3.up * _speed);
		}
	}

}
