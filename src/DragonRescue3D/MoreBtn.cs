/*
 * Forwards a tap on this object to CmBillingManager.MoreGame.
 */
using UnityEngine;

namespace DragonRescue3D
{
	public class MoreBtn : MonoBehaviour 
	{
		void OnMouseDown()
		{
            CmBillingManager.Instance.MoreGame();
		}
	}
}
