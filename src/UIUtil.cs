/*
 * Static helpers that convert a world position, or a RectTransform's edges, into UI units scaled
 * to a 1080-high reference.
 */
using UnityEngine;

public class UIUtil : MonoBehaviour
{

    #region

    public static Vector2 WorldToUIPos(Vector3 world_pos, Camera camera_ui)
    {
        // scale is Screen.height / 1080, so y maps to 0..1080 and x to 1080 times the aspect
        // ratio: viewport x 1 on a 2560x1440 screen gives 1920.
        float curr_res_height = 1080;

        float width = Screen.width;
        float height = Screen.height;

        Vector3 pos = camera_ui.WorldToViewportPoint(world_pos);

        float scale = height / curr_res_height;

        float x = pos.x * width / scale;
        float y = pos.y * height / scale;

        return new Vector2(x, y);
    }

    public static RectRange GetRectTransformRange(RectTransform rect_transform, Camera camera_ui)
    {
        // Edges are the pivot's UI position plus the rect's local min and max offsets.
        var pos = WorldToUIPos(rect_transform.position, camera_ui);

        return new RectRange()
        {
            xmin = pos.x + rect_transform.rect.xMin,
            xmax = pos.x + rect_transform.rect.xMax,
            ymin = pos.y + rect_transform.rect.yMin,
            ymax = pos.y + rect_transform.rect.yMax
        };
    }

    #endregion
}
