// Stand-in for the GUIHelper debug-drawing utility that the hotspot and mob debug outlines call
// from OnGUI. Nothing is drawn here.
using UnityEngine;

public static class GUIHelper
{
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color)
    {
    }
}
