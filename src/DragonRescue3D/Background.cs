/*
 * Locks its game object against editing in the Inspector when it starts, in edit mode too.
 */
using UnityEngine;

namespace DragonRescue3D
{
	[ExecuteInEditMode]
	public class Background : MonoBehaviour 
	{
		void Start()
		{		
			gameObject.hideFlags |= HideFlags.NotEditable;
		}
	}
}
