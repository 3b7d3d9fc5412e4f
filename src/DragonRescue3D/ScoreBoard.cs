/*
 * Shows a score as text on the TextMesh of its own object.
 */
using UnityEngine;

namespace DragonRescue3D
{
	public class ScoreBoard : MonoBehaviour 
	{
		public void SetScore(int score)
		{
			TextMesh textMesh = GetComponent(typeof(TextMesh)) as TextMesh;
			textMesh.text = score.ToString();
		}
	}
}
