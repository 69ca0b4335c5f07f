/*
 * Only holds two cameraman GameObject references as public fields.
 */
using UnityEngine;

public class Kardashian : MonoBehaviour
{
	public GameObject cameraman1;
	public GameObject cameraman2;
}
