/*
 * Plays its sound and enlarges the object by a tenth while the pointer hovers, then restores the
 * saved scale on exit.
 */
using UnityEngine;

namespace DragonRescue3D
{
	public class BtnHover : MonoBehaviour 
	{
		Vector3 _oldScale;
		
		void OnMouseEnter()
		{
			if (!audio.isPlaying)
            {
                audio.Play();
            }
						
			_oldScale = this.transform.localScale;
			// Adds 10% of the current scale, so a scale of 1.0 becomes 1.1.
			this.transform.localScale += this.transform.localScale * 0.1f;
		}
		
		void OnMouseExit()
		{
			this.transform.localScale = _oldScale;
		}
	}
}
