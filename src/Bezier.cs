/*
 * Evaluates a cubic Bezier curve from four control points and, while the object is selected, draws
 * it in the editor as green gizmo segments.
 */
using UnityEngine;

public class Bezier : MonoBehaviour 
{
	public Vector3 P0 = Vector3.zero;
	public Vector3 P1 = new Vector3(0,0, 100);
	public Vector3 P2 = new Vector3(100, 0, 100);
	public Vector3 P3 = new Vector3(100, 0, 0);

	private int maxLineLength = 25;
	public Vector3 Evaluate(float t)
	{
		t = Mathf.Clamp (t, 0, 1f);
		float oneMinusT = 1f - t;

		// Bernstein weights: at t = 0.5 they are 1/8, 3/8, 3/8 and 1/8, so the midpoint leans
		// toward P1 and P2.
		return (oneMinusT * oneMinusT * oneMinusT * P0) + 
			(3f * t * oneMinusT * oneMinusT * P1 ) +
			(3f * t * t * oneMinusT * P2) +
			(t * t * t * P3);
	}

	public void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.green;

		for (int i = 1; i <= maxLineLength; i++) 
		{
			// Segment i spans t from (i-1)/25 to i/25, so 25 segments cover the curve from 0 to 1.
			float t = ((float)(i - 1) / maxLineLength);
			float t1 = ((float)(i) / maxLineLength);
			Gizmos.DrawLine (Evaluate(t), Evaluate(t1));
		}
	}
}
