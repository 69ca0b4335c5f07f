/*
 * Only holds two bodyguard GameObject references as public fields.
 */
using UnityEngine;

public class Idol : MonoBehaviour
{
	public GameObject bodyguard1;
	public GameObject bodyguard2;
}
