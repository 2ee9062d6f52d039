// A stand-in for the Unity engine: the UI and its events. Nothing is drawn: the host reads the values.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems {

	public class UIBehaviour : MonoBehaviour {
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		private List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call){
			calls.Add(call);
		}

		public void Invoke(){
			calls.ToList().ForEach(call => call());
		}
	}

	public class UnityEvent<T0> {
		private List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call){
			calls.Add(call);
		}

		public void Invoke(T0 arg0){
			calls.ToList().ForEach(call => call(arg0));
		}
	}
}

namespace UnityEngine.UI {

	public class Graphic : UIBehaviour {
		public Color color;
		public bool raycastTarget;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		public string text;
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
	}

	public class Slider : UIBehaviour {
		public float maxValue;
		/// <summary>
		/// value is not clamped here, whereas Unity's Slider clamps it between minValue and
		/// maxValue.
		/// </summary>
		public float value;
	}

	public class Button : UIBehaviour {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : UIBehaviour {
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		private bool on;

		public bool isOn {
			get { return on; }
			set {
				if(on != value){
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class ContentSizeFitter : UIBehaviour {
		public enum FitMode { Unconstrained, PreferredSize }

		public FitMode horizontalFit;
		public FitMode verticalFit;
	}
}
