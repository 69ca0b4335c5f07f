// Stand-in for the app store's billing service: every purchase is refused as unpaid, unless a test itself sets answersPaid.
using System;
using UnityEngine;

public static class Store
{
	/// <summary>Only a test sets this; the game and the start never do.</summary>
	public static bool answersPaid;
	static Action pending;
	static float answerTime;
	static Store()
	{
		// The store answers half a second later, as a real purchase flow answers on a later frame.
		Engine.onUpdate += () =>
		{
			if (pending == null || Time.time < answerTime) return;
			var answer = pending; pending = null; answer();
		};
		Engine.onReset += () => { answersPaid = false; pending = null; };
	}

	public static void Purchase(string productId, Action<string> onSuccess, Action<string> onFail)
	{
		bool paid = answersPaid;
		Debug.Log("[Store] purchase " + productId + (paid ? " paid" : " refused: payment not completed"));
		answerTime = Time.time + 0.5f;
		pending += () => { if (paid) onSuccess(productId); else onFail("Payment was not completed"); };
	}
}
