// Stand-in for the Unity engine (Unity 4 API): only the members that the game's scripts call, run in the
// order Unity runs them. Engine is the host's side: it loads scenes and runs frames. There is no physics
// engine, rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	public static Action<string> BuildScene = name => {};
	public static List<GameObject> objects = new List<GameObject>();
	// A key released and a screen point clicked, each for one frame.
	public static KeyCode? keyUp;
	public static Vector3? click;
	internal static string nextLevel;
	internal static int frame;

	public static void Reset (){
		objects.Clear();
		PlayerPrefs.DeleteAll();
		Time.time = 0;
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.loadedLevelName = nextLevel = null;
	}

	public static void Load (string level){
		Application.loadedLevelName = level;
		// Unlike a Unity scene load, no OnDisable or OnDestroy is sent to the objects removed
		// here.
		foreach(GameObject g in objects.Where(g => !g.keep).ToList()){
			objects.Remove(g);
			g.destroyed = true;
			foreach(Component c in g.components) c.destroyed = true;
		}
		BuildScene(level);
	}

	public static void Frame (float length){
		frame++;
		Time.deltaTime = length * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach(MonoBehaviour b in Live()) if(!b.started && b.live){ b.started = true; Call(b, "Start"); }
		foreach(MonoBehaviour b in Live()) if(b.live) Call(b, "Update");
		foreach(MonoBehaviour b in Live()) if(b.gameObject.activeSelf) b.RunCoroutines();
		foreach(MonoBehaviour b in Live()) if(b.live) Call(b, "LateUpdate");
		GUI.drawn.Clear();
		foreach(MonoBehaviour b in Live()) if(b.live) Call(b, "OnGUI");
		foreach(GameObject g in objects.Where(g => g.activeSelf)){
			Rigidbody r = g.GetComponent<Rigidbody>();
			if(r && !r.isKinematic) g.transform.position += r.velocity * Time.deltaTime;
		}
		keyUp = null;
		click = null;
		string level = nextLevel;
		nextLevel = null;
		if(level != null) Load(level);
	}

	static List<MonoBehaviour> Live (){
		return objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
	}

	// Calls a method the way Unity calls its messages, by name; one that returns IEnumerator runs as a coroutine.
	internal static bool Call (Component c, string name, params object[] args){
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
		if(m == null) return false;
		if(m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
		return true;
	}
}

public class Object {
	public string name;
	internal bool destroyed;
	public static implicit operator bool (Object o){ return o != null && !o.destroyed; }
	/// <summary>
	/// This cast throws when given a component, while Unity keeps that component's whole
	/// GameObject.
	/// </summary>
	public static void DontDestroyOnLoad (Object target){ ((GameObject)target).keep = true; }
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	public bool activeSelf = true;
	internal bool keep;
	internal List<Component> components = new List<Component>();

	public GameObject (string name){
		this.name = name;
		Engine.objects.Add(this);
		transform = AddComponent<Transform>();
	}
	public Animation animation { get { return GetComponent<Animation>(); } }

	public T AddComponent<T> () where T : Component, new() {
		T c = new T { gameObject = this };
		components.Add(c);
		if(activeSelf) Wake(c);
		return c;
	}
	public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

	/// <summary>
	/// Deactivating only stops coroutines here, and OnDisable is never sent, unlike in Unity.
	/// </summary>
	public void SetActive (bool value){
		if(activeSelf == value) return;
		activeSelf = value;
		foreach(Component c in components.ToList()){
			if(value) Wake(c);
			else if(c is MonoBehaviour b) b.routines.Clear();
		}
	}
	static void Wake (Component c){
		if(!c.awake){ c.awake = true; Engine.Call(c, "Awake"); }
		if(c is Behaviour b && b.enabled) Engine.Call(c, "OnEnable");
	}

	public void SendMessage (string name, object value = null){
		bool received = false;
		foreach(Component c in components.ToList()) received |= value == null ? Engine.Call(c, name) : Engine.Call(c, name, value);
		if(!received) throw new MissingMethodException("SendMessage " + name + " has no receiver!");
	}
	public static GameObject Find (string name){ return Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name); }
	public static GameObject FindWithTag (string tag){ return Engine.objects.FirstOrDefault(g => g.activeSelf && g.tag == tag); }
}

public class Component : Object {
	public GameObject gameObject;
	internal bool awake;
	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	public void SendMessage (string name, object value = null){ gameObject.SendMessage(name, value); }
}

public class Behaviour : Component {
	/// <summary>
	/// This is a plain field, so setting it sends neither OnEnable nor OnDisable, unlike Unity.
	/// </summary>
	public bool enabled = true;
	internal bool live { get { return enabled && gameObject.activeSelf; } }
}

public class MonoBehaviour : Behaviour {
	internal bool started;
	internal List<(IEnumerator routine, float until, int frame)> routines = new List<(IEnumerator, float, int)>();

	// Runs the routine at once up to its first yield; WaitForSeconds waits in scaled time, any other yield one frame.
	public void StartCoroutine (IEnumerator routine){
		if(!routine.MoveNext()) return;
		WaitForSeconds wait = routine.Current as WaitForSeconds;
		routines.Add((routine, Time.time + (wait == null ? 0 : wait.seconds), Engine.frame));
	}
	public void StartCoroutine_Auto (IEnumerator routine){ StartCoroutine(routine); }
	internal void RunCoroutines (){
		foreach(var r in routines.ToList()){
			if(r.frame == Engine.frame || Time.time < r.until) continue;
			routines.Remove(r);
			StartCoroutine(r.routine);
		}
	}
}

public class Transform : Component {
	public Vector3 position, eulerAngles;
	/// <summary>
	/// This adds the angles directly, while Unity composes the turn in local space, so the two
	/// agree only in simple cases such as turns about one axis.
	/// </summary>
	public void Rotate (Vector3 eulers){ eulerAngles += eulers; }
	public void LookAt (Vector3 point){
		Vector3 d = point - position;
		eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
	}
}

public class Camera : Behaviour {
	public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; } }
}
public class Renderer : Component { public Material material = new Material(); }
public class Material : Object { public Texture mainTexture; }
public class Rigidbody : Component {
	public Vector3 velocity;
	public bool isKinematic;
}
public class AudioSource : Behaviour {
	public bool mute;
	public int oneShotsPlayed;
	/// <summary>
	/// This only counts the call, while Unity plays the clip.
	/// </summary>
	public void PlayOneShot (AudioClip clip, float volumeScale){ oneShotsPlayed++; }
}
public class AudioClip : Object {}
public static class AudioListener { public static bool pause; }

public class Animation : Behaviour {
	Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	string playing;
	float playedAt;
	// The host sets a clip's length through its state.
	public AnimationState this[string name] { get { if(!states.ContainsKey(name)) states[name] = new AnimationState(); return states[name]; } }
	public void Play (string name){ playing = name; playedAt = Time.time; }
	public bool IsPlaying (string name){ return playing == name && Time.time < playedAt + this[name].length; }
}
public class AnimationState { public float length; }

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public static Vector3 operator + (Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator * (float d, Vector3 a){ return a * d; }
	public static Vector3 operator / (Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t){ return a + (b - a) * Math.Clamp(t, 0, 1); }
	public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta){
		Vector3 d = target - current;
		return d.magnitude <= maxDistanceDelta ? target : current + d / d.magnitude * maxDistanceDelta;
	}
}

// Holds the Euler angles it was made from.
public struct Quaternion {
	float x, y, z;
	public static Quaternion identity { get { return new Quaternion(); } }
	public static Quaternion Euler (float x, float y, float z){ return new Quaternion { x = x, y = y, z = z }; }
	// Turns v about z, then x, then y, as Unity's Euler rotations do.
	public static Vector3 operator * (Quaternion q, Vector3 v){
		double r = q.z * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
		v = new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		r = q.x * Math.PI / 180; c = Math.Cos(r); s = Math.Sin(r);
		v = new Vector3(v.x, (float)(v.y * c - v.z * s), (float)(v.y * s + v.z * c));
		r = q.y * Math.PI / 180; c = Math.Cos(r); s = Math.Sin(r);
		return new Vector3((float)(v.x * c + v.z * s), v.y, (float)(v.z * c - v.x * s));
	}
}

// GUI reads only the scale: the game draws without translation or rotation.
public struct Matrix4x4 {
	internal Vector3 scale;
	public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s){ return new Matrix4x4 { scale = s }; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class Mathf {
	public static float Lerp (float a, float b, float t){ return a + (b - a) * Math.Clamp(t, 0, 1); }
	public static float Floor (float f){ return (float)Math.Floor(f); }
	public static int FloorToInt (float f){ return (int)Math.Floor(f); }
}

public static class Random {
	static System.Random random = new System.Random();
	public static float Range (float min, float max){ return min + (float)random.NextDouble() * (max - min); }
}

public static class Time { public static float time, deltaTime, timeScale = 1; }
/// <summary>
/// These are fixed sizes, unlike Unity's Screen, which reports the real display.
/// </summary>
public static class Screen { public static int sleepTimeout, width = 1280, height = 800; }

public static class Application {
	public static string loadedLevelName;
	public static void LoadLevel (string name){ Engine.nextLevel = name; }
	public static AsyncOperation LoadLevelAsync (string name){ LoadLevel(name); return new AsyncOperation(); }
}
public class AsyncOperation {}
public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds (float seconds){ this.seconds = seconds; }
}

public static class PlayerPrefs {
	static Dictionary<string, object> prefs = new Dictionary<string, object>();
	public static string GetString (string key){ return prefs.GetValueOrDefault(key) as string ?? ""; }
	public static int GetInt (string key){ return prefs.GetValueOrDefault(key) is int i ? i : 0; }
	public static void SetString (string key, string value){ prefs[key] = value; }
	public static void SetInt (string key, int value){ prefs[key] = value; }
	public static void DeleteAll (){ prefs.Clear(); }
}

public enum KeyCode { Escape = 27 }
public static class Input {
	public static bool GetKeyUp (KeyCode key){ return Engine.keyUp == key; }
}

public enum ScaleMode { ScaleToFit = 2 }
public class GUIStyle {}
public class GUISkin : Object { public GUIStyle[] customStyles; }
public class Texture : Object {}
public class Texture2D : Texture {}

// Records what is drawn each frame, in screen rects; a click is taken by the first button under it.
public static class GUI {
	public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
	public static List<(string what, Rect where)> drawn = new List<(string, Rect)>();
	static void Draw (string what, Rect r){
		drawn.Add((what, new Rect(r.x * matrix.scale.x, r.y * matrix.scale.y, r.width * matrix.scale.x, r.height * matrix.scale.y)));
	}
	public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend){ Draw(image.name, position); }
	/// <summary>
	/// The style and DrawTexture's scale mode are ignored, and only the text or texture name and
	/// the scaled rect are recorded.
	/// </summary>
	public static void Label (Rect position, string text, GUIStyle style){ Draw(text, position); }
	public static bool Button (Rect position, string text, GUIStyle style){
		if(Engine.click == null) return false;
		float x = Engine.click.Value.x / matrix.scale.x, y = Engine.click.Value.y / matrix.scale.y;
		if(x < position.x || y < position.y || x > position.x + position.width || y > position.y + position.height) return false;
		Engine.click = null;
		return true;
	}
}
}
