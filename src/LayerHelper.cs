/*
 * Puts a transform and all its descendants, depth first, on the "2d" or "3d" layer; both layer
 * indices are looked up once, when the class is first used.
 */
using UnityEngine;

public class LayerHelper
{
    static int Layer2d = LayerMask.NameToLayer("2d");
    static int Layer3d = LayerMask.NameToLayer("3d");
    public static void SetLayer(Transform transform, bool is2d)
    {
        int layer = Layer3d;
        if (is2d)
            layer = Layer2d;
        transform.gameObject.layer = layer;
        int childCount = transform.GetChildCount();
        if (childCount > 0)
        {
            for (int i = 0; i < childCount; i++)
            {
                SetLayer(transform.GetChild(i), is2d);
            }
        }
    }
}
