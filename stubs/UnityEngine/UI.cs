// Stand-in for Unity's UI (UnityEngine.UI Button, Toggle, Text), its events (UnityEngine.Events)
// and its event system (UnityEngine.EventSystems), which reports the UI object that the host puts
// under the pointer.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke() => new List<UnityAction>(calls).ForEach(c => c());
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0) => new List<UnityAction<T0>>(calls).ForEach(c => c(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>A new value fires onValueChanged.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() => current = this;

        /// <summary>The UI object the host put under the pointer in this frame, if it is shown.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            if (Host.pointerOver != null && Host.pointerOver.activeInHierarchy)
                raycastResults.Add(new RaycastResult { gameObject = Host.pointerOver });
        }
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
