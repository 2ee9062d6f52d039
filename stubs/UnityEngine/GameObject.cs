// A stand-in for the Unity engine: objects, their components and their hierarchy.
using System.Collections;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		//destroyed at the end of the frame
		public static void Destroy(GameObject obj){
			Engine.doomed.Add(obj);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "New Game Object", params Type[] components){
			this.name = name;
			all.Add(this);
			AddComponent(typeof(RectTransform));
			foreach(Type type in components){
				AddComponent(type);
			}
		}

		public Transform transform => (Transform)components[0];

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// This stub only records the flag, while Unity also calls OnEnable or OnDisable on the
		/// object's behaviours.
		/// </summary>
		public void SetActive(bool value){
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type){
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name){
			return all.Find(go => go.name == name && go.activeInHierarchy);
		}

		//calls the method on every behaviour of the object, public or not
		public void SendMessage(string methodName, object value = null){
			// A method that no behaviour has is skipped silently here, whereas Unity's SendMessage
			// logs an error by default when there is no receiver.
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()){
				behaviour.Call(methodName, value);
			}
		}

		internal void Remove(){
			if(destroyed){
				return;
			}
			destroyed = true;
			foreach(Transform child in transform.children.ToList()){
				child.gameObject.Remove();
			}
			SendMessage("OnDestroy");
			transform.SetParent(null);
			all.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// position and localPosition are separate fields in this stub, while in Unity changing one
		/// updates the other.
		/// </summary>
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get; private set; }

		public int childCount => children.Count;

		public Transform GetChild(int index){
			return children[index];
		}

		public void SetParent(Transform parent){
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}

		//a path of child names such as "ballimage/balltext"
		public Transform Find(string path){
			Transform found = this;
			foreach(string part in path.Split('/')){
				found = found?.children.Find(child => child.gameObject.name == part);
			}
			return found;
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchorMin;
		public Vector2 anchorMax;
		public Vector2 anchoredPosition;
		public Vector2 offsetMin;
		public Vector2 offsetMax;
		public Vector2 pivot;
		public Vector2 sizeDelta;
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal List<IEnumerator> coroutines = new List<IEnumerator>();
		internal List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();

		//runs to the first yield now, then a step each frame
		public void StartCoroutine(IEnumerator routine){
			// The yielded value is ignored and the routine steps once every frame, whereas Unity
			// waits for yields such as WaitForSeconds.
			if(routine.MoveNext()){
				coroutines.Add(routine);
			}
		}

		public void Invoke(string methodName, float time){
			invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
		}

		internal void Call(string methodName, object value = null){
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null){
				object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}
}
