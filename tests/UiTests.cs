/*
 * Builds UI hierarchies on the engine's plain objects at 1920x1080, under a camera whose world
 * units equal UI units, so positions can be checked directly. Helpers make square RectTransforms,
 * a scroll view with a larger content, and items whose single child is what culling switches on
 * and off. Drags go through ExecuteEvents. A frame must run after the components are added so that
 * their Start has run before the first drag. The tests check linked scrolling, ScrollRectOptimize
 * culling, UIDepth sorting and UIUtil's point mapping.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    // At 1920x1080, a CameraUI of orthographicSize 540 centred on (960, 540) makes world units UI units.
    public UiTests()
    {
        // Reset for every test, since the UIUtil test changes the resolution and the screen size
        // is shared by the whole process.
        Screen.SetResolution(1920, 1080, false);
        // The objects live for the whole process, so the camera is created only once.
        if (GameObject.Find("CameraUI") == null)
        {
            GameObject camera = new GameObject("CameraUI", typeof(Camera));
            camera.GetComponent<Camera>().orthographicSize = 540;
            camera.transform.position = new Vector3(960, 540, 0);
        }
    }

    static RectTransform Rect(string name, Transform parent, float x, float y, float size, params Type[] components)
    {
        // RectTransform is added first, replacing the Transform before the other components are
        // added and their Awake runs.
        RectTransform rect = (RectTransform)new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray()).transform;
        rect.sizeDelta = new Vector2(size, size);
        rect.parent = parent;
        // Set after the parent, so this is the world position; the content and items sit where
        // their coordinates say.
        rect.position = new Vector3(x, y, 0);
        return rect;
    }

    // A 400x400 view at the screen's centre whose 2000x2000 content is centred on it.
    static T View<T>(bool horizontal, bool vertical) where T : ScrollRect
    {
        RectTransform view = Rect("view", null, 960, 540, 400, typeof(T));
        T scroll = view.GetComponent<T>();
        scroll.horizontal = horizontal;
        scroll.vertical = vertical;
        scroll.content = Rect("content", view, 960, 540, 2000);
        return scroll;
    }

    // A content item with one child, whose active state is what culling changes.
    static GameObject Item(ScrollRect scroll, float x, float y)
    {
        RectTransform item = Rect("item", scroll.content, x, y, 100);
        Rect("child", item, x, y, 10);
        // Returns the child, not the item, because culling toggles the child's active state.
        return item.Cast<Transform>().Single().gameObject;
    }

    /// <summary>
    /// Sends only the drag event, without begin or end, which is enough to move the content and run
    /// the culling.
    /// </summary>
    static void Drag(Component target, float x, float y) =>
        ExecuteEvents.Execute(target.gameObject, new PointerEventData { delta = new Vector2(x, y) }, ExecuteEvents.dragHandler);

    static ScrollRectOptimize Optimize(ScrollRect scroll)
    {
        ScrollRectOptimize optimize = scroll.gameObject.AddComponent<ScrollRectOptimize>();
        // Start must run before any drag, or the component has not yet taken the items it culls.
        MonoBehaviour.RunStarts();
        return optimize;
    }

    [Fact]
    public void A_drag_moves_the_linked_views_that_have_a_ScrollRect()
    {
        ScrollRectEx main = View<ScrollRectEx>(true, true);
        ScrollRect vertical = View<ScrollRect>(false, true);
        GameObject plain = new GameObject("plain");
        main.GetComponent<ScrollViewExParam>().scroll_together_array = new[] { vertical.gameObject, plain };
        // Starts the new components; the plain object has no ScrollRect, so the link to it does
        // nothing.
        MonoBehaviour.RunStarts();

        ExecuteEvents.Execute(main.gameObject, new PointerEventData(), ExecuteEvents.beginDragHandler);
        Drag(main, 30, -40);
        ExecuteEvents.Execute(main.gameObject, new PointerEventData(), ExecuteEvents.endDragHandler);

        // The content moves from (960, 540) by (30, -40) to (990, 500). The vertical-only view
        // keeps x at 960 and takes the same -40 on y.
        Assert.Equal(new Vector3(990, 500, 0), main.content.position);
        Assert.Equal(new Vector3(960, 500, 0), vertical.content.position);

        // Two views that link to each other each move once.
        ScrollRectEx other = View<ScrollRectEx>(true, true);
        other.GetComponent<ScrollViewExParam>().scroll_together_array = new[] { main.gameObject };
        main.scroll_together_array = new[] { other.gameObject };
        MonoBehaviour.RunStarts();
        Drag(other, 10, 0);
        // main moves from (990, 500) by 10 on x to (1000, 500), and other from (960, 540) to (970,
        // 540). Each moves by 10 only once, so the two links do not feed back into each other.
        Assert.Equal(new Vector3(1000, 500, 0), main.content.position);
        Assert.Equal(new Vector3(970, 540, 0), other.content.position);
    }

    [Fact]
    public void Items_far_past_the_view_are_culled_and_come_back()
    {
        ScrollRect scroll = View<ScrollRect>(false, true);
        GameObject inside = Item(scroll, 960, 540), above = Item(scroll, 960, 1200), near = Item(scroll, 960, 900);
        Optimize(scroll);

        // The 1-unit drag triggers a check: near, 360 above the centre, stays active, while above,
        // 660 above, is culled.
        Drag(scroll, 0, 1);
        Assert.True(inside.activeSelf && near.activeSelf);
        Assert.False(above.activeSelf);

        // After -700 the items sit at about 501, 201 and -159: above and near are back, and
        // inside, now 699 below the centre, is culled.
        Drag(scroll, 0, -700);
        Assert.True(above.activeSelf && near.activeSelf);
        Assert.False(inside.activeSelf);
    }

    [Fact]
    public void A_move_within_the_sensitivity_changes_nothing()
    {
        ScrollRect scroll = View<ScrollRect>(false, true);
        // The item starts 452 above the centre. The first -10 leaves it culled; the second, 20
        // units down in all from 993, brings it back.
        GameObject edge = Item(scroll, 960, 992);
        Optimize(scroll);

        Drag(scroll, 0, 1);
        Assert.False(edge.activeSelf);
        Drag(scroll, 0, -10);
        Assert.False(edge.activeSelf);
        Drag(scroll, 0, -10);
        Assert.True(edge.activeSelf);
    }

    [Fact]
    public void With_both_axes_only_items_out_on_both_are_culled_and_ignored_items_stay()
    {
        ScrollRect scroll = View<ScrollRect>(true, true);
        GameObject right = Item(scroll, 1600, 540), corner = Item(scroll, 1600, 1200), ignored = Item(scroll, 1600, 1250);
        // ignored is the child, so its parent is the item, and the LayoutElement goes on the item.
        ignored.transform.parent.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;
        Optimize(scroll);

        // right is 640 to the side but level with the centre, so it stays. corner is out on both
        // axes, so it is culled. The item marked ignoreLayout keeps its child active though it
        // lies just as far out.
        Drag(scroll, 1, 1);
        Assert.True(right.activeSelf && ignored.activeSelf);
        Assert.False(corner.activeSelf);
    }

    [Fact]
    public void The_x_tests_read_the_horizontal_range()
    {
        ScrollRect scroll = View<ScrollRect>(true, false);
        GameObject right = Item(scroll, 1600, 540);
        ScrollRectOptimize optimize = Optimize(scroll);
        // The vertical range is set small to show that it is not the one read on x: with the
        // horizontal range at 2, the item 641 to the right stays active.
        optimize.horizontal_optimize_range = 2;
        optimize.vertical_optimize_range = 0.1;

        Drag(scroll, 1, 0);
        Assert.True(right.activeSelf);
        optimize.horizontal_optimize_range = 0.5;
        // At range 0.5, the item now 621 to the right is culled.
        Drag(scroll, -20, 0);
        Assert.False(right.activeSelf);
    }

    [Fact]
    public void UIDepth_sets_the_canvas_order_at_Start_and_on_change()
    {
        UIDepth depth = new GameObject("panel").AddComponent<UIDepth>();
        // Set before the frame, so Start applies 5.
        depth.order = 5;
        MonoBehaviour.RunStarts();
        Canvas canvas = depth.GetComponent<Canvas>();
        Assert.True(canvas.overrideSorting);
        Assert.Equal(5, canvas.sortingOrder);
        depth.SetSortingOrder(8);
        Assert.Equal(8, canvas.sortingOrder);
    }

    [Fact]
    public void UIDepth_in_sprite_mode_orders_every_renderer_below_it()
    {
        GameObject sprite = new GameObject("sprite", typeof(Renderer));
        GameObject child = new GameObject("child", typeof(Renderer));
        // The child Renderer is in the hierarchy under the UIDepth, so it receives the order too.
        child.transform.parent = sprite.transform;
        UIDepth depth = sprite.AddComponent<UIDepth>();
        depth.isUI = false;
        depth.order = 3;
        MonoBehaviour.RunStarts();
        Assert.Equal(3, child.GetComponent<Renderer>().sortingOrder);
        depth.SetSortingOrder(4);
        Assert.Equal(4, sprite.GetComponent<Renderer>().sortingOrder);
        Assert.Equal(4, child.GetComponent<Renderer>().sortingOrder);
        // In sprite mode no Canvas is added.
        Assert.Null(sprite.GetComponent<Canvas>());
    }

    [Fact]
    public void UIUtil_maps_world_points_to_1080_high_UI_units()
    {
        // Changed only for this test; the constructor sets 1920x1080 again for the next test.
        Screen.SetResolution(1280, 720, false);
        Camera camera = new GameObject("camera", typeof(Camera)).GetComponent<Camera>();
        RectTransform rect = Rect("rect", null, 0, 0, 100);
        rect.sizeDelta = new Vector2(100, 50);

        Vector2 centre = UIUtil.WorldToUIPos(new Vector3(0, 0, 0), camera);
        // The stub camera sits at the origin, so the origin maps to the viewport centre, (960,
        // 540) in 1080-high units.
        Assert.Equal(new Vector2(960, 540), centre);
        RectRange range = UIUtil.GetRectTransformRange(rect, camera);
        // The range is the mapped centre plus the rect's own 100x50 extents: 960±50 and 540±25.
        Assert.Equal((910f, 1010f, 515f, 565f), (range.xmin, range.xmax, range.ymin, range.ymax));
    }
}
