// Stand-in for the Unity engine: cameras, materials, renderers, animations and sound. Nothing is drawn
// or heard; each keeps the state the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Nothing = 4,
	}

	public class Material : Object
	{
	}

	public class RenderTexture : Object
	{
	}

	public class TextAsset : Object
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
		public Color backgroundColor;
		public float fov = 60f;
		public float near = 0.3f;
		public float far = 1000f;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;

		// The screen point's world position on an orthographic camera: orthographicSize is half the
		// screen height in world units.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 p = transform.position;
			return new Ray { origin = new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z) };
		}
	}

	public class Renderer : Component
	{
		public Material material;

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	// Play marks a clip as playing for its length: the host sets lengths per clip, others take DefaultLength.
	public class Animation : Behaviour
	{
		public static float DefaultLength = 1f;
		public readonly Dictionary<string, float> Lengths = new Dictionary<string, float>();

		string playing_;
		float endTime_;

		public bool Play(string clip)
		{
			float length;
			playing_ = clip;
			endTime_ = Time.time + (Lengths.TryGetValue(clip, out length) ? length : DefaultLength);
			return true;
		}

		public bool isPlaying
		{
			get { return playing_ != null && Time.time < endTime_; }
		}

		public bool IsPlaying(string clip)
		{
			return isPlaying && playing_ == clip;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float time;
		bool isPlaying_;

		public bool isPlaying
		{
			get { return isPlaying_; }
		}

		public void Play()
		{
			time = 0f;
			isPlaying_ = true;
		}

		public void Stop()
		{
			isPlaying_ = false;
		}
	}

	public partial class Component
	{
		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}
	}

	public sealed partial class GameObject
	{
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}
	}
}
