// Stand-in for the minimap asset package: the canvas that markers register with. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public static MapCanvasController Instance;
    public MarkerGroup MarkerGroup;
    public List<MapMarker> mapMarkers = new List<MapMarker>();

    void Awake()
    {
        Instance = this;
    }
}

/// <summary>The layer that holds the markers' images.</summary>
public class MarkerGroup : MonoBehaviour
{
    public RectTransform MarkerGroupRect
    {
        get { return (RectTransform)transform; }
    }
}
