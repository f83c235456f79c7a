/*
 * Caches the minimap inner image's RectTransform and derives a radius from the rect's size.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[AddComponentMenu("MiniMap/Inner map")]
public class InnerMap : MonoBehaviour
{
    private RectTransform _innerMapRect;

    public RectTransform InnerMapRect
    {
        get
        {
            if (!_innerMapRect)
            {
                _innerMapRect = GetComponent<RectTransform>();
            }
            return _innerMapRect;
        }
    }

    public float getMapRadius()
    {
        Vector3[] corners = new Vector3[4];
        InnerMapRect.GetLocalCorners(corners);
        float radius;
        // Corner 0 is the bottom-left corner in local space, so its absolute x and y measure from
        // the pivot to the left and bottom edges. The smaller one is returned: a 200x120 rect with
        // a centred pivot gives 60.
        if (Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y))
        {
            radius = Mathf.Abs(corners[0].x);
        }
        else
        {
            radius = Mathf.Abs(corners[0].y);
        }
        return radius;

    }
}
