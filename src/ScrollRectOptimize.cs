/*
 * Hides the contents of scroll-view items that have moved far outside the visible area, and shows
 * them again as they come back. Start caches the ScrollRect, the UI camera and the viewport bounds
 * in reference-height UI units. onValueChanged filters out small scroll changes and calls
 * ChangeChildActive. ChangeChildActive converts each content item to the same units and toggles
 * that item's own children, while the items themselves stay active. The viewport bounds are
 * computed once in Start and are treated as fixed after that.
 */
using System;
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;

public class ScrollRectOptimize : MonoBehaviour
{
    /// <summary>
    /// Normalized position at the last refresh; each axis is updated only when that axis triggers a
    /// refresh, so slow drags accumulate until they pass the sensitivity.
    /// </summary>
    private double last_x, last_y;

    /// <summary>
    /// False until the first onValueChanged call, which always triggers a refresh.
    /// </summary>
    private bool is_record_last_value = false;

    //触发优化的检测偏移
    public double vertical_optimize_range = 0.5f;

    /// <summary>
    /// Margins are fractions of the viewport size: with 0.5 and an 800-unit wide viewport, an item
    /// must lie more than 400 units past an edge before it is hidden.
    /// </summary>
    public double horizontal_optimize_range = 0.5f;

    //检测精确度
    public double optimize_sensitive = 1e-2;

    //原始滚动矩形
    private RectTransform scrollrect_trans;
    /// <summary>
    /// Found by name in Start and used for every world-to-viewport conversion.
    /// </summary>
    private Camera camera_ui;
    /// <summary>
    /// Screen.height / 1080, fixed in Start.
    /// </summary>
    private double scale;
    /// <summary>
    /// Viewport edges in the same units that WorldToUIPos returns.
    /// </summary>
    private double scrollrect_ui_xmin, scrollrect_ui_xmax;
    private double scrollrect_ui_ymin, scrollrect_ui_ymax;
    private double scrollrect_ui_width, scrollrect_ui_height;

    private ScrollRect scrollRect;

    //世界坐标转UI坐标
    private Vector2 WorldToUIPos(Vector3 world_pos)
    {
        // Viewport coordinates run 0..1; multiplying by screen size and dividing by scale gives
        // reference units. On 1920x1080, viewport (0.5, 0.5) gives (960, 540); on 3840x2160, scale
        // is 2 and the same point is still (960, 540).
        Vector3 pos = camera_ui.WorldToViewportPoint(world_pos);

        float x = (float)(pos.x * Screen.width / scale);
        float y = (float)(pos.y * Screen.height / scale);

        return new Vector2(x, y);
    }

    //遍历设置所有子节点的激活状态
    private void SetChildrenActive(Transform trans, bool is_active)
    {
        // Only direct children are touched, and SetActive is called only when the state differs.
        foreach (Transform child in trans)
        {
            if(child.gameObject.activeSelf != is_active)
                child.gameObject.SetActive(is_active);
        }
    }

    void Start()
    {
        // Requires a ScrollRect on the same GameObject.
        scrollRect = gameObject.GetComponent<ScrollRect>();
        scrollrect_trans = scrollRect.transform as RectTransform;

        scrollRect.onValueChanged.AddListener(onValueChanged);

        // Needs a scene object named CameraUI with a Camera, otherwise the next line throws.
        GameObject obj = GameObject.Find("CameraUI");
        camera_ui = obj.GetComponent<Camera>();

        scale = (double)Screen.height / 1080;

        // The pivot's UI position plus the local rect offsets gives the edges: a rect from -400 to
        // 400 with its pivot at x 960 spans 560..1360, width 800.
        var toUI = WorldToUIPos(scrollrect_trans.position);
        scrollrect_ui_xmin = toUI.x + scrollrect_trans.rect.xMin;
        scrollrect_ui_xmax = toUI.x + scrollrect_trans.rect.xMax;
        scrollrect_ui_width = scrollrect_ui_xmax - scrollrect_ui_xmin;

        scrollrect_ui_ymin = toUI.y + scrollrect_trans.rect.yMin;
        scrollrect_ui_ymax = toUI.y + scrollrect_trans.rect.yMax;
        scrollrect_ui_height = scrollrect_ui_ymax - scrollrect_ui_ymin;
    

    }

    /// <summary>
    /// v is the normalized scroll position. An axis counts only if scrolling is enabled on it and
    /// it moved more than optimize_sensitive since the last refresh: with 0.01, going from 0.50 to
    /// 0.505 is ignored, while going to 0.52 refreshes and stores 0.52.
    /// </summary>
    public void onValueChanged(Vector2 v)
    {
        bool change = false;

        if (!is_record_last_value)
        {
            last_x = v.x;
            last_y = v.y;
            is_record_last_value = true;
            change = true;
        }
        else
        {
            if (scrollRect.horizontal && Math.Abs(v.x - last_x) > optimize_sensitive)
            {
                last_x = v.x;
                change = true;
            }

            if (scrollRect.vertical && Math.Abs(v.y - last_y) > optimize_sensitive)
            {
                last_y = v.y;
                change = true;
            }

        }

        if (change)
            ChangeChildActive();
    }

    /// <summary>
    /// Items whose LayoutElement has ignoreLayout set are skipped by ChangeChildActive, and items
    /// without a LayoutElement are processed.
    /// </summary>
    public bool IsGameobjIgnoreLayout(GameObject gameobj)
    {
        LayoutElement layout = gameobj.GetComponent<LayoutElement>();

        if (layout == null)
            return false;
        else
            return layout.ignoreLayout;
    }

    //设置子对象的激活状态
    public void ChangeChildActive()
    {
        if (scrollRect.horizontal && scrollRect.vertical)
        {
            // Each direct child of content is treated as an item and is cast to RectTransform.
            foreach (RectTransform _rt in scrollRect.content)
            {
                if (IsGameobjIgnoreLayout(_rt.gameObject))
                    continue;

                var to_ui = WorldToUIPos(_rt.position);

                float _ui_xmin = to_ui.x + _rt.rect.xMin;
                float _ui_xmax = to_ui.x + _rt.rect.xMax;
             
                float _ui_ymin = to_ui.y + _rt.rect.yMin;
                float _ui_ymax = to_ui.y + _rt.rect.yMax;
 

                // With both axes enabled, children are hidden only when the item is beyond the
                // margin horizontally and vertically at once; being inside on either axis keeps
                // them shown.
                if ((_ui_xmax < scrollrect_ui_xmin - horizontal_optimize_range * scrollrect_ui_width)
                    || (_ui_xmin > scrollrect_ui_xmax + horizontal_optimize_range * scrollrect_ui_width))
                {
                    if ((_ui_ymax < scrollrect_ui_ymin - vertical_optimize_range * scrollrect_ui_height)
                        || (_ui_ymin > scrollrect_ui_ymax + vertical_optimize_range * scrollrect_ui_height))
                        SetChildrenActive(_rt, false);
                    else
                        SetChildrenActive(_rt, true);
                }
                else
                {
                    SetChildrenActive(_rt, true);
                }
            }
        }
        else if (scrollRect.horizontal)
        {
            foreach (RectTransform _rt in scrollRect.content)
            {
                if (IsGameobjIgnoreLayout(_rt.gameObject))
                    continue;

                var to_ui = WorldToUIPos(_rt.position);

                float _ui_xmin = to_ui.x + _rt.rect.xMin;
                float _ui_xmax = to_ui.x + _rt.rect.xMax;

                // Hidden when the right edge is left of the viewport's left edge minus the margin,
                // or the left edge is right of the viewport's right edge plus the margin.
                if ((_ui_xmax < scrollrect_ui_xmin - horizontal_optimize_range * scrollrect_ui_width)
                    || (_ui_xmin > scrollrect_ui_xmax + horizontal_optimize_range * scrollrect_ui_width))
                {
                      SetChildrenActive(_rt, false);
                }
                else
                {
                      SetChildrenActive(_rt, true);
                }
            }
        }
        else if (scrollRect.vertical)
        {
            foreach (RectTransform _rt in scrollRect.content)
            {
                if (IsGameobjIgnoreLayout(_rt.gameObject))
                    continue;

                var to_ui = WorldToUIPos(_rt.position);

                float _ui_ymin = to_ui.y + _rt.rect.yMin;
                float _ui_ymax = to_ui.y + _rt.rect.yMax;

                // Same test as the horizontal case, on y with the vertical margin.
                if ((_ui_ymax < scrollrect_ui_ymin - vertical_optimize_range * scrollrect_ui_height)
                    || (_ui_ymin > scrollrect_ui_ymax + vertical_optimize_range * scrollrect_ui_height))
                {
                    SetChildrenActive(_rt, false);
                }
                else
                {
                    SetChildrenActive(_rt, true);
                }
            }
        }


    }

}
