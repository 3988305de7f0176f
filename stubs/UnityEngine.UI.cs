// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems), not the
// engine's: the drag events reach handlers through ExecuteEvents, and a ScrollRect moves its
// content by each drag's delta on the axes it allows.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta;
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag((PointerEventData)d);

        // Calls every handler of type T on the target itself; nothing bubbles to its parents.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            T[] handlers = target.components.OfType<T>().ToArray();
            foreach (T handler in handlers)
                functor(handler, eventData);
            return handlers.Length > 0;
        }
    }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }

        protected virtual void Start() { }
    }
}

namespace UnityEngine.UI
{
    public class Image
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
    }

    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout;
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public ScrollRectEvent onValueChanged { get; } = new ScrollRectEvent();

        public virtual void OnBeginDrag(PointerEventData eventData) { }

        public virtual void OnEndDrag(PointerEventData eventData) { }

        public virtual void OnDrag(PointerEventData eventData)
        {
            content.position += new Vector3(horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0, 0);
            onValueChanged.Invoke(NormalizedPosition());
        }

        // 0 when the content's low edge meets the view's low edge, 1 when its high edge meets the
        // view's high edge; this object's own rect is the view.
        Vector2 NormalizedPosition()
        {
            RectTransform view = (RectTransform)transform;
            Vector3 view_min = view.position + new Vector3(view.rect.xMin, view.rect.yMin, 0);
            Vector3 content_min = content.position + new Vector3(content.rect.xMin, content.rect.yMin, 0);
            return new Vector2(Normalize(view_min.x - content_min.x, content.rect.width - view.rect.width),
                Normalize(view_min.y - content_min.y, content.rect.height - view.rect.height));
        }

        static float Normalize(float offset, float room) => room == 0 ? 0 : offset / room;
    }
}
