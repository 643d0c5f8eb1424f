// Stand-in for Unity's UI, EventSystems and SceneManagement, not Unity itself: the members that
// src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		float fill = 1;
		public Sprite sprite;

		// Unity keeps the fill between 0 and 1.
		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp (value, 0, 1); }
		}
	}

	public class Slider : Behaviour {
		public float value;
	}
}

namespace UnityEngine.EventSystems {

	public enum EventTriggerType {
		Drag,
		EndDrag
	}

	public class BaseEventData {
	}

	public class PointerEventData : BaseEventData {
	}

	public class EventTrigger : Behaviour {
		public List<Entry> triggers = new List<Entry> ();

		public class Entry {
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent ();
		}

		public class TriggerEvent {
			internal List<Action<BaseEventData>> listeners = new List<Action<BaseEventData>> ();

			public void AddListener (Action<BaseEventData> call) {
				listeners.Add (call);
			}
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// The scene loads over a few frames; isDone once it has loaded.
		public static AsyncOperation LoadSceneAsync (string sceneName) {
			Engine.loading = new AsyncOperation { scene = sceneName };
			return Engine.loading;
		}
	}
}
