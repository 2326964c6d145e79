// Stand-in for the Unity engine's input, time, GUI, sound, rendering, animation, scene loading and
// saved preferences: each holds its values for the scripts, and the host sets or reads them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class HideInInspector : Attribute {
	}

	public struct Touch {
		public Vector2 position;
		public int tapCount;
	}

	// Set by the host; what is down lasts one frame.
	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> keysDown = new HashSet<string>();
		static bool mouseDown;

		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || mouseDown; } }

		public static float GetAxis(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetKeyDown(string name) {
			return keysDown.Contains(name);
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static void SetAxis(string axisName, float value) {
			axes[axisName] = value;
		}

		public static void PressKey(string name) {
			keysDown.Add(name);
		}

		public static void Click(Vector3 position) {
			mousePosition = position;
			mouseDown = true;
		}

		internal static void EndFrame() {
			keysDown.Clear();
			mouseDown = false;
		}
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public class GUIStyle {
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		public static Color color;
		// What the last frame drew, for the host.
		public static List<KeyValuePair<Rect, string>> labels = new List<KeyValuePair<Rect, string>>();

		public static void Label(Rect position, string text, GUIStyle style) {
			labels.Add(new KeyValuePair<Rect, string>(position, text));
		}
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public float pitch = 1;
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip) {
			lastPlayed = clip;
		}

		// Plays the clip from a new object at the point, so the sound outlasts its caller.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			GameObject source = new GameObject("One shot audio");
			source.transform.position = position;
			source.AddComponent<AudioSource>().PlayOneShot(clip);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Material {
		public Color color = new Color(1, 1, 1);

		public void SetColor(string propertyName, Color color) {
			if (propertyName == "_Color") this.color = color;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public enum FogMode { Linear = 1 }

	public static class RenderSettings {
		public static bool fog;
		public static FogMode fogMode;
		public static float fogStartDistance, fogEndDistance;
		public static Color fogColor, ambientLight;
	}

	public enum WrapMode { Default = 0, Once = 1, ClampForever = 8 }

	public class AnimationState {
		public float speed = 1, time, length;
		public WrapMode wrapMode;
	}

	// One state a clip name; Play records the clip playing, clip names the default one.
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public string clip, playing;

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		public void Play() {
			playing = clip;
		}

		public void Play(string animation) {
			playing = animation;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public static class Application {
		public static string loadedLevelName = "";

		// Loads at the end of the frame.
		public static void LoadLevel(string name) {
			Engine.levelToLoad = name;
		}
	}

	// Kept in memory.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) {
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}
}
