// A stand-in for the Unity engine: sound, animation and physics components. Nothing is heard, drawn or simulated.
namespace UnityEngine {

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
		}

		public void Pause(){
			isPlaying = false;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public class Animator : Component {
		public RuntimeAnimatorController runtimeAnimatorController;

		//the trigger last set
		public string trigger { get; private set; }

		public void SetTrigger(string name){
			trigger = name;
		}
	}

	public enum WrapMode { Default, Loop }

	public struct Keyframe {
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value){
			this.time = time;
			this.value = value;
			inTangent = 0;
			outTangent = 0;
		}
	}

	public class AnimationCurve {
		internal List<Keyframe> keys = new List<Keyframe>();

		public void AddKey(Keyframe key){
			keys.Add(key);
			keys.Sort((a, b) => a.time.CompareTo(b.time));
		}

		//straight lines between the keys
		internal float Evaluate(float time){
			Keyframe last = keys[0];
			foreach(Keyframe key in keys){
				if(time <= key.time){
					return key.time == last.time ? key.value : last.value + (key.value - last.value) * (time - last.time) / (key.time - last.time);
				}
				last = key;
			}
			return last.value;
		}
	}

	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public class AnimationClip {
		internal Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public bool legacy;
		public WrapMode wrapMode;

		public float length => curves.Values.Max(curve => curve.keys[curve.keys.Count - 1].time);

		/// <summary>
		/// In this stub, relativePath and type are ignored, curves are keyed by property name
		/// alone, and Update moves only m_AnchoredPosition.y; Unity animates every bound property
		/// on the named child path.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve){
			curves[propertyName] = curve;
		}

		public void AddEvent(AnimationEvent evt){
			events.Add(evt);
			events.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}

	public class Animation : MonoBehaviour {
		private Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		//the clip that plays, then those queued
		private List<AnimationClip> queue = new List<AnimationClip>();
		private float time;
		private int fired;

		public void AddClip(AnimationClip clip, string newName){
			clips[newName] = clip;
		}

		public void Play(string animation){
			queue.Clear();
			PlayQueued(animation);
		}

		public void PlayQueued(string animation){
			if(queue.Count == 0){
				time = 0;
				fired = 0;
			}
			queue.Add(clips[animation]);
		}

		void Update(){
			if(queue.Count == 0){
				return;
			}
			AnimationClip clip = queue[0];
			time += Time.deltaTime;
			RectTransform rect = GetComponent<RectTransform>();
			if(clip.curves.TryGetValue("m_AnchoredPosition.y", out AnimationCurve curve)){
				rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, curve.Evaluate(time));
			}
			while(fired < clip.events.Count && clip.events[fired].time <= time){
				gameObject.SendMessage(clip.events[fired++].functionName);
			}
			if(time >= clip.length){
				time -= clip.length;
				fired = 0;
				if(queue.Count > 1 || clip.wrapMode != WrapMode.Loop){
					queue.RemoveAt(0);
				}
			}
		}
	}

	public enum RigidbodyType2D { Dynamic }

	public enum RigidbodyConstraints2D { None, FreezeRotation }

	public class Rigidbody2D : Component {
		public RigidbodyType2D bodyType;
		public bool simulated;
		public float angularDrag;
		public float gravityScale;
		public RigidbodyConstraints2D constraints;
	}

	public class CircleCollider2D : Component {
		public float radius;
		public Vector2 offset;
	}

	public class SpriteRenderer : Component {
	}
}
