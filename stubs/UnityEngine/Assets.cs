// Stand-in for the Unity asset and legacy component types the game's scripts touch (sprites, textures,
// GUITexture, renderers and materials, cameras, legacy Animation, audio). Nothing is drawn or heard:
// each keeps the state the scripts set, so the host and tests can read it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];

		public Material[] materials
		{
			get { return sharedMaterials; }
			set { sharedMaterials = value; }
		}
	}

	public class Camera : Behaviour
	{
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	/// <summary>
	/// Keeps the name of the clip that plays (null once stopped).
	/// </summary>
	public class Animation : Behaviour
	{
		public string playing;

		public bool Play(string theName)
		{
			playing = theName;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Keeps every clip it was asked to play.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip theClip)
		{
			played.Add(theClip);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}

namespace UnityEngine.Cloud.Analytics
{
	/// <summary>
	/// Stand-in for the analytics service: prints each event.
	/// </summary>
	public static class UnityAnalytics
	{
		public static void StartSDK(string theProjectId)
		{
			Debug.Log("Analytics started: " + theProjectId);
		}

		public static void CustomEvent(string theName, IDictionary<string, object> theData)
		{
			string text = string.Empty;
			if (theData != null)
				foreach (KeyValuePair<string, object> pair in theData) text += " " + pair.Key + "=" + pair.Value;
			Debug.Log("Analytics event: " + theName + text);
		}
	}
}
