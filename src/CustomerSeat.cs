using UnityEngine;

/// <summary>
/// A seat at the counter; seatNumber is 1-based, and the seat is free when it holds no customer and
/// no bowl.
/// </summary>
public class CustomerSeat : MonoBehaviour
{
	public int seatNumber;
	public int customerInSeat;
	public int bowlInSeat;
}
