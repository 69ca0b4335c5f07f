/*
 * Draws a path as straight cyan segments, with one LineRenderer for each pair of neighbouring
 * points; the renderers are created from the prefab in Awake and styled in Start.
 */
using UnityEngine;

public class HighlightLine : MonoBehaviour
{
	public Vector3[] path;
	public LineRenderer[] lineRenderers;
	public GameObject LineRendererPrefab;

	public int total = 3;

	void Awake ()
	{
		// There is one renderer per segment, so total 3 gives renderers joining path points 0–1
		// and 1–2, and DrawLines needs path to hold total points.
		lineRenderers = new LineRenderer[total - 1];
		for (int i = 0; i < total - 1; i++)
		{
			var obj = Instantiate (LineRendererPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			lineRenderers [i] = obj.GetComponent<LineRenderer> ();
		}
	}

	// Use this for initialization
	void Start ()
	{
		foreach (var lr in lineRenderers)
		{
			lr.SetWidth (3, 3);
			lr.SetVertexCount (2);
			lr.SetColors (Color.cyan, Color.cyan);
		}
	}

	public void DrawLines ()
	{
		for (var i = 0; i < lineRenderers.Length; i++)
		{
			var lr = lineRenderers [i];
			lr.enabled = true;
			lr.SetPosition (0, path [i]);
			lr.SetPosition (1, path [i + 1]);
		}
	}

	public void SetVisible (bool on)
	{
		foreach (var lr in lineRenderers)
		{
			lr.enabled = on;
		}
	}
}
