/*
 * Applies a draw order at Start and whenever SetSortingOrder is called. For UI it forces an
 * overriding Canvas sorting order; otherwise it writes the order to each Renderer found under the
 * object.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true; //true表示UI的排序，false表示图片（2D）的排序

    void Start()
    {
        if (isUI)
        {
            // A Canvas is added if missing; overrideSorting must be on, or a nested canvas does
            // not use its own sortingOrder.
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            // GetComponentsInChildren includes this object and, by default, only active children;
            // renderers added or activated later keep their old order until SetSortingOrder runs
            // again.
            Renderer[] r_array = GetComponentsInChildren<Renderer>();

            foreach (Renderer r in r_array)
            {
                r.sortingOrder = order;
            }
        }
    }

    /// <summary>
    /// Stores the new order, then applies it by the same steps as Start.
    /// </summary>
    public void SetSortingOrder(int new_order)
    {
        order = new_order;

        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] r_array = GetComponentsInChildren<Renderer>();

            foreach (Renderer r in r_array)
            {
                r.sortingOrder = order;
            }
        }
    }
}
