// A stand-in for the Unity engine: the frame loop, the clock and the scenes, run by the host.
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Engine {
		//what the outside world sends, delivered at the start of the next frame
		public static List<Action> later = new List<Action>();
		internal static List<GameObject> doomed = new List<GameObject>();

		//runs frames of 1/60 s for the given time, one at least
		public static void Run(float seconds){
			for(int frames = Math.Max(1, (int)Math.Round(seconds * 60)); frames > 0; frames--){
				Frame();
			}
		}

		private static void Frame(){
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			List<Action> messages = later;
			later = new List<Action>();
			messages.ForEach(message => message());

			List<MonoBehaviour> behaviours = StartAll();
			foreach(MonoBehaviour behaviour in behaviours.Where(Live)){
				behaviour.Call("Update");
			}
			foreach(MonoBehaviour behaviour in behaviours.Where(Live)){
				behaviour.coroutines.RemoveAll(routine => !routine.MoveNext());
			}
			foreach(MonoBehaviour behaviour in behaviours.Where(Live)){
				foreach(var invoke in behaviour.invokes.Where(i => i.Key <= Time.time).ToList()){
					behaviour.invokes.Remove(invoke);
					behaviour.Call(invoke.Value);
				}
			}

			List<GameObject> gone = doomed;
			doomed = new List<GameObject>();
			gone.ForEach(go => go.Remove());
			//a new scene starts before anyone sees it
			if(SceneManager.Open()){
				StartAll();
			}
		}

		//the behaviours of the active objects, each started once
		private static List<MonoBehaviour> StartAll(){
			List<MonoBehaviour> behaviours = GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach(MonoBehaviour behaviour in behaviours.Where(b => !b.started).ToList()){
				if(!behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy){
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			return behaviours;
		}

		private static bool Live(MonoBehaviour behaviour){
			return behaviour.started && !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public class WaitForEndOfFrame {
	}

	public class AsyncOperation {
		private string sceneName;
		private int startFrame = Time.frameCount;
		private bool allow = true;

		internal AsyncOperation(string sceneName){
			this.sceneName = sceneName;
		}

		//rises a tenth a frame and stops at 0.9 until the scene may open
		public float progress => Math.Min(0.9f, (Time.frameCount - startFrame) * 0.1f);

		public bool allowSceneActivation {
			get { return allow; }
			set {
				allow = value;
				if(value){
					SceneManager.LoadScene(sceneName);
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;

		public GameObject[] GetRootGameObjects(){
			return GameObject.all.Where(go => go.transform.parent == null).ToArray();
		}
	}

	public static class SceneManager {
		//the host's builder of each scene
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static string active;
		private static string next;

		public static void LoadScene(string sceneName){
			next = sceneName;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName){
			return new AsyncOperation(sceneName);
		}

		public static Scene GetActiveScene(){
			return new Scene { name = active };
		}

		//at the end of the frame, the current scene goes and the next is built
		internal static bool Open(){
			if(next == null){
				return false;
			}
			GameObject.all.ToList().ForEach(go => go.Remove());
			active = next;
			next = null;
			scenes[active]();
			return true;
		}
	}
}
