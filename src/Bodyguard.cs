/*
 * Holds a reference to an idol object and has no behaviour of its own.
 */
using UnityEngine;

public class Bodyguard : MonoBehaviour
{
	public GameObject idol;
}
