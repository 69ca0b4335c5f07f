using UnityEngine;

/// <summary>
/// Patience in seconds by customer code.
/// </summary>
public class CustomerData : SingletonMonoBehaviour<CustomerData>
{
	public float[] customerPatience = new float[] {
		30f, 30f, 30f, 30f, 25f, 35f, 30f, 40f, 20f, 30f,
		30f, 35f, 30f, 25f, 30f, 30f, 30f, 30f, 30f, 30f,
		30f, 30f, 30f, 30f, 30f };
}
