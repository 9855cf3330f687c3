// Stands in for the Unity engine's UI and event system: plain holders. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class CanvasGroup : Component {
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events {
    public class UnityEvent {
        List<Action> calls = new List<Action>();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke() {
            foreach (var call in calls.ToList()) call();
        }
    }
}

namespace UnityEngine.UI {
    public class Image : Component {
        public Sprite sprite;
    }

    public class Text : Component {
        public string text;
    }

    public class Slider : Component {
        public float maxValue, value;
    }

    public class Button : Component {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

// The host plays the event system: it calls these handlers itself.
namespace UnityEngine.EventSystems {
    public class PointerEventData {
        public GameObject pointerDrag;
    }

    public interface IBeginDragHandler {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler {
        void OnDrop(PointerEventData eventData);
    }
}
