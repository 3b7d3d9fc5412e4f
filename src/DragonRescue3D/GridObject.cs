/*
 * Empty base class for blocks and dragons, which Dragon.IsStranded looks for.
 */
using UnityEngine;

namespace DragonRescue3D
{	
	public class GridObject : MonoBehaviour 
	{
		void Start()
		{

		}
	}
}
