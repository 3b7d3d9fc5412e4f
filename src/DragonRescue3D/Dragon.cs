/*
 * A dragon that is removed, leaving a saved effect and a score effect, when it collides with an
 * object tagged Floor.
 */
using UnityEngine;

namespace DragonRescue3D
{
	public class Dragon : GridObject
	{
		public GameObject _savedEffectPrefab;
		public GameObject _scoreAdditionPrefab;

		void OnCollisionEnter(Collision col)
		{
			if (col.transform.tag == "Floor")
			{			
				IncrementScoreAndRemove();
			}
		}

		void IncrementScoreAndRemove()
		{		
			Instantiate(_savedEffectPrefab, transform.position, transform.rotation);
			Instantiate(_scoreAdditionPrefab, transform.position, transform.rotation);

			Destroy(gameObject);
		}

		/// <summary>
		/// True when a downward ray of unlimited length hits any object carrying a GridObject, such
		/// as a block or another dragon, below this one.
		/// </summary>
		public bool IsStranded
		{
			get
			{
				bool isStranded = false;
				Ray bottomRay = new Ray(transform.position, Vector3.down);
				RaycastHit[] hitsBottom = Physics.RaycastAll(bottomRay);

				foreach (RaycastHit hit in hitsBottom)
				{
					if (hit.transform.GetComponent<GridObject>() != null)
					{
						isStranded = true;
						break;
					}
				}

				return isStranded;
			}
		}
	}
}
