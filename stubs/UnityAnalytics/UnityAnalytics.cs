// Stand-in for Unity Analytics (a service): keeps and prints what was sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
	public enum SexEnum { M, F }

	public static class UnityAnalytics
	{
		/// <summary>Everything sent, one line each.</summary>
		public static List<string> sent = new List<string>();
		static UnityAnalytics() { Engine.onReset += () => sent.Clear(); }

		/// <summary>
		/// Nothing leaves the device here, while the real service uploads each event.
		/// </summary>
		static void Send(string line) { sent.Add(line); Debug.Log("[UnityAnalytics] " + line); }
		public static void StartSDK(string projectId) { Send("StartSDK " + projectId); }
		public static void CustomEvent(string name, IDictionary<string, object> data)
		{
			Send(name + " {" + string.Join(", ", data.Select(p => p.Key + ": " + p.Value)) + "}");
		}
		public static void SetUserGender(SexEnum gender) { Send("gender " + gender); }
		public static void Transaction(string productId, decimal amount, string currency, string receipt, string signature)
		{
			Send("transaction " + productId + " " + amount + " " + currency);
		}
	}
}
