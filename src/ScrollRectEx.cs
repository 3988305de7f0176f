/*
 * Extends the UI scroll view so that each begin-drag, drag and end-drag event it receives is
 * handled here first and then sent to every GameObject in a linked array that carries a
 * ScrollRect, so several views move together. Start takes that array from the required
 * ScrollViewExParam component. The passing_event flag is true only while this view is forwarding,
 * which stops linked views of the same type from sending an event back around a loop.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(ScrollViewExParam))]
public class ScrollRectEx : ScrollRect {

    [SerializeField]
    public GameObject[] scroll_together_array;

    private ScrollViewExParam ex_param_comp;

    /// <summary>
    /// Read by other ScrollRectEx instances while they forward; set and cleared only inside
    /// ScrollViewPassEvent.
    /// </summary>
    private bool passing_event;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        ex_param_comp = this.transform.gameObject.GetComponent<ScrollViewExParam>();
        if(ex_param_comp)
        {
            // Replaces any array set in the inspector; a drag that arrives before Start runs is
            // forwarded to the serialized array instead.
            scroll_together_array = ex_param_comp.scroll_together_array;
        }
        
    }


    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);

        // After this view has handled it, the same PointerEventData object goes to each linked
        // view.
        ScrollViewPassEvent<IBeginDragHandler>(eventData, ExecuteEvents.beginDragHandler, scroll_together_array);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        
        ScrollViewPassEvent<IEndDragHandler>(eventData, ExecuteEvents.endDragHandler, scroll_together_array);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        ScrollViewPassEvent<IDragHandler>(eventData, ExecuteEvents.dragHandler, scroll_together_array);
    }

    public void ScrollViewPassEvent<T>(PointerEventData eventData, ExecuteEvents.EventFunction<T> function, GameObject[] game_obj_array) where T : IEventSystemHandler
    {
        if(game_obj_array == null) return;

        // Cleared in finally, so an exception from a null entry still leaves the flag false and
        // later drags are forwarded normally.
        passing_event = true;
        try
        {
            foreach(GameObject game_obj in game_obj_array)
            {
                // Entries without a ScrollRect are skipped. A null entry in the array throws on
                // GetComponent. Linked views that are themselves ScrollRectEx pass the event on again,
                // but not to a view that is still passing it, so views that link to each other get it once.
                ScrollRect scroll_rect = game_obj.GetComponent<ScrollRect>();
                if (scroll_rect != null && !(scroll_rect is ScrollRectEx linked && linked.passing_event))
                {
                    PassEvent(eventData, function, game_obj);
                }
            }
        }
        finally
        {
            passing_event = false;
        }
    }

    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function, GameObject target) where T : IEventSystemHandler
    {
        ExecuteEvents.Execute(target, data, function);
    }
}
