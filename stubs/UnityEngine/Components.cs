// Stand-in for Unity's audio, text, texture and editor types: they hold state and play nothing.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture2D : Object
	{
	}

	[Flags]
	public enum HideFlags
	{
		None = 0,
		NotEditable = 8
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}
}
