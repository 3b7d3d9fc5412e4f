/*
 * A tappable block that, when it touches at least one neighbour with the same tag, removes itself
 * and the whole connected group of same-tag blocks. Neighbours are found by short raycasts in the
 * four grid directions, and removal spreads recursively through DestroyAdjacentBlocks. A removal
 * by tap, or by a collision with an object tagged Rocket, spawns effects and asks the
 * GamePlayManager to recheck the level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DragonRescue3D
{
	public class DestructibleBlock : GridObject
	{
		GamePlayManager _gamePlayManager;

		public GameObject _popPrefab;
		public GameObject _scoreAdditionPrefab;

		void Start()
		{
			_gamePlayManager = FindObjectOfType(typeof(GamePlayManager)) as GamePlayManager;
		}

		void OnMouseDown()
		{
			// A lone block with no same-tag neighbour ignores the tap.
			IList<DestructibleBlock> adjacentBlocks = FindAdjacentBlocks();

			if (adjacentBlocks.Count > 0)
			{
				// Hidden before the neighbours recurse, so their raycasts no longer hit it and the
				// spread cannot come back to it.
				HideAndDestroyBlock();

				foreach (DestructibleBlock destructibleBlock in adjacentBlocks)
				{
					destructibleBlock.DestroyAdjacentBlocks();
				}

				CreatePopEffect();
				Instantiate(_scoreAdditionPrefab, transform.position, transform.rotation);
				
				_gamePlayManager.UpdateStatus();
			}
		}

        /// <summary>
        /// A rocket removes only this block, without spreading and without the score prefab.
        /// </summary>
        void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "Rocket")
            {
                HideAndDestroyBlock();
                CreatePopEffect();

                _gamePlayManager.UpdateStatus();
            }
        }

		public IList<DestructibleBlock> FindAdjacentBlocks()
		{		
			IList<DestructibleBlock> adjacentBlocks = new List<DestructibleBlock>();
			// Rays end 1.1 units from this block's centre, which is far enough to reach a
			// neighbour one unit away.
			float dist = 1.1f;

			Ray topRay = new Ray(transform.position, Vector3.up);
			RaycastHit[] hitsTop = Physics.RaycastAll(topRay, dist);

			Ray bottomRay = new Ray(transform.position, Vector3.down);
			RaycastHit[] hitsBottom = Physics.RaycastAll(bottomRay, dist);

			Ray leftRay = new Ray(transform.position, Vector3.left);
			RaycastHit[] hitsLeft = Physics.RaycastAll(leftRay, dist);

			Ray rightRay = new Ray(transform.position, Vector3.right);
			RaycastHit[] hitsRight = Physics.RaycastAll(rightRay, dist);

			// Each direction adds at most one block, the first same-tag hit in the returned array,
			// so the list holds zero to four entries.
			foreach (RaycastHit hit in hitsTop)
			{
				if (hit.transform.tag == transform.tag)
				{
					adjacentBlocks.Add(hit.transform.GetComponent<DestructibleBlock>());
					break;
				}
			}
			
			foreach (RaycastHit hit in hitsBottom)
			{
				if (hit.transform.tag == transform.tag)
				{
					adjacentBlocks.Add(hit.transform.GetComponent<DestructibleBlock>());
					break;
				}
			}
			
			foreach (RaycastHit hit in hitsLeft)
			{
				if (hit.transform.tag == transform.tag)
				{
					adjacentBlocks.Add(hit.transform.GetComponent<DestructibleBlock>());
					break;
				}
			}	
	
			foreach (RaycastHit hit in hitsRight)
			{
				if (hit.transform.tag == transform.tag)
				{
					adjacentBlocks.Add(hit.transform.GetComponent<DestructibleBlock>());
					break;
				}
			}
	
			return adjacentBlocks;
		}

		void DestroyAdjacentBlocks()
		{		
			IList<DestructibleBlock> adjacentBlocks = FindAdjacentBlocks();

			HideAndDestroyBlock();

			foreach (DestructibleBlock destructibleBlock in adjacentBlocks)
			{
				destructibleBlock.DestroyAdjacentBlocks();
			}			
		}

		/// <summary>
		/// Deactivation takes effect at once, while Destroy removes the object only later in the
		/// frame.
		/// </summary>
		void HideAndDestroyBlock()
		{
			gameObject.SetActive(false);
			Destroy(gameObject);		
		}

		void CreatePopEffect()
		{
			Instantiate(_popPrefab, transform.position, transform.rotation);
		}

		public bool IsMoving
		{
			get { return !this.rigidbody.IsSleeping(); }
		}
	}
}
