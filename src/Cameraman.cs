/*
 * Holds a reference to an idol object and has no behaviour of its own.
 */
using UnityEngine;

public class Cameraman : MonoBehaviour
{
	public GameObject idol;
}
