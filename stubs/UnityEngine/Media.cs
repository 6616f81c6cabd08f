// Stand-in for the Unity engine (not Unity's code): the renderer, camera, audio, animation,
// particles and screenshots are plain stand-ins that keep or record what they are asked.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Colours kept by property name.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

		public void SetColor(string name, Color value) => colors[name] = value;

		public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : default;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material own;

		/// <summary>Makes this renderer its own copy of the shared material on first use.</summary>
		public Material material
		{
			get
			{
				if (own == null || own != sharedMaterial)
				{
					sharedMaterial = own = new Material(sharedMaterial);
				}
				return own;
			}
		}
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Component
	{
		public Color backgroundColor;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		/// <summary>The names of the sources started, for the host to print.</summary>
		public static readonly List<string> started = new List<string>();
		public AudioClip clip;
		public float pitch = 1f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			started.Add(gameObject.name);
		}

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip clip, float volumeScale) => started.Add(gameObject.name);
	}

	public class Animation : Component
	{
		string playing;

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name) => playing == name;
	}

	public class ParticleSystem : Component { }

	public static class ScreenCapture
	{
		/// <summary>The screenshots asked for, each as its file name and size factor.</summary>
		public static readonly List<string> requests = new List<string>();

		public static void CaptureScreenshot(string filename, int superSize) => requests.Add(filename + " x" + superSize);
	}

	public static class Debug
	{
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
