using UnityEngine;

/// <summary>
/// Knows whether a bowl is over the sink, and which bowl was put in it.
/// </summary>
public class SinkController : SingletonMonoBehaviour<SinkController>
{
	public bool bowlEnteredSink;
	public GameObject bowl;

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Bowl"))
			bowlEnteredSink = true;
	}

	void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("Bowl"))
			bowlEnteredSink = false;
	}
}
