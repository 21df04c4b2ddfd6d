using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Polygon Image - Image component that uses the PolygonCollider2D for hit detection instead of the RectTransform.
/// </summary>
[RequireComponent(typeof(PolygonCollider2D))]
public class UIPolygon : Image
{
    private PolygonCollider2D _polygon;
    private PolygonCollider2D polygon
    {
        get
        {
            if (_polygon == null)
            {
                _polygon = GetComponent<PolygonCollider2D>();
            }
            return _polygon;
        }
    }

    protected UIPolygon()
    {
        useLegacyMeshGeneration = true;
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        //Only used for hit detection, so nothing is drawn.
        vh.Clear();
    }

    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        // An overlay canvas passes no camera; there the screen point is the world point.
        return polygon.OverlapPoint(eventCamera == null ? screenPoint : (Vector2)eventCamera.ScreenToWorldPoint(screenPoint));
    }
}
