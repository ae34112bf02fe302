/*
 * Draws a quadratic Bézier arc through the first three positions into a LineRenderer, and keeps
 * the sampled points. It can place a cursor transform along the arc from a 0–1 value, oriented
 * along the local segment. In the editor, gizmo drawing can redraw the arc and moves the first
 * cursor.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class UIArcRenderer : MonoBehaviour
{
  /// <summary>
  /// Controls how many samples are taken per listed position. It is rounded to an integer before
  /// use.
  /// </summary>
  [Range (1, 10)] public float smoothness = 2f; 
  [Range (0, 1f)] public float cursorPosition = 0.5f;
  public bool Refresh;
  public Vector3 cursorOffset = Vector3.zero;
  public List<Transform> cursors;
  public List<Vector3> positions;
  internal List<Vector3> newPositions;
  internal int nbPositions = -1;
  internal LineRenderer lineRenderer;
	
  void Awake()
  {
    lineRenderer = this.gameObject.GetComponent<LineRenderer>();
    DrawLine();
  }
	
  internal void DrawLine()
  {
    newPositions = new List<Vector3>();
    // With smoothness 2 and three positions this gives 5 vertices. Only positions 0, 1 and 2 are
    // used, so at least three are required.
    nbPositions = Mathf.RoundToInt(smoothness) * positions.Count - 1;
    
    lineRenderer.SetVertexCount(nbPositions);
    
    for (int i = 0;i < nbPositions;i++)
    {
      // For 5 vertices, rate takes the values 0, 0.25, 0.5, 0.75 and 1. The arc starts at
      // positions[0] and ends at positions[2], with positions[1] as the control point.
      float rate = i / (nbPositions - 1f);
			
      Vector3 position = (1 - rate) * (1 - rate) * positions[0]
				+ 2f * (1 - rate) * rate * positions[1]
				+ rate * rate * positions[2];
			
      lineRenderer.SetPosition(i, position);
      newPositions.Add(position);
    }
  }
  
  internal void	SetCursor(int a_index, float a_value)
  {
    if (cursors != null)
    {
      // The clamp keeps index + 1 valid even when a_value is 1. For example, 5 points and a value
      // of 0.6 give floor(2.4) = 2.
      int nearestIndexForCurrentPos = Mathf.Clamp(Mathf.FloorToInt(a_value * (newPositions.Count - 1)), 0, newPositions.Count - 2);
			
      Vector3 pos1 = newPositions[nearestIndexForCurrentPos];
      pos1 += cursorOffset;
      Vector3 pos2 = newPositions[nearestIndexForCurrentPos + 1];
      pos2 += cursorOffset;

      // This converts the value to a position within the chosen segment. Continuing the example,
      // (0.6 - 2/4) · 4 = 0.4 along segment 2 to 3.
      float rate = (a_value - nearestIndexForCurrentPos / (newPositions.Count - 1f)) * (newPositions.Count - 1);
			
      cursors[a_index].localPosition = Vector3.Lerp (pos1, pos2, rate);
      // Up is the cross product of the cursor's forward direction and the segment direction, so it
      // stays perpendicular to both.
      cursors[a_index].up = Vector3.Cross(cursors[a_index].forward, pos2 - pos1);
    }
  }
	
  void OnDrawGizmos()
  {
    // Ticking Refresh in the inspector re-fetches the LineRenderer and rebuilds the arc, then
    // clears the flag.
    if (Refresh)
    {
      Awake ();
      DrawLine ();
      Refresh = false;
    }
		
    SetCursor (0, cursorPosition);
  }
}
