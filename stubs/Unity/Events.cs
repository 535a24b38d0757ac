// Stand-in for the Unity engine's event system (UnityEngine.EventSystems, UnityEngine.Events):
// selection, pointer data and the handler interfaces; nothing reads a real pointer.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();
        public void AddListener(Action<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg) { foreach (Action<T0> a in listeners.ToArray()) a(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventSystem
    {
        public static EventSystem current { get; set; } = new EventSystem();

        GameObject m_Selected;
        public GameObject currentSelectedGameObject { get { return m_Selected; } }

        /// <summary>Selects the object and calls its ISelectHandler components, as the engine does.</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            m_Selected = selected;
            if (selected == null) return;
            foreach (Component c in selected.components.ToArray())
                if (c is ISelectHandler h) h.OnSelect(new BaseEventData(this));
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
    }
}
