// Stand-in for ootii Messages (com.ootii.Messages): listeners by message type; a delayed message is sent on the engine loop.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.ootii.Messages
{
	public interface IMessage
	{
		object Data { get; }
	}

	public delegate void MessageHandler(IMessage message);

	class Message : IMessage
	{
		public object Data { get; set; }
		public string Type;
		public float Due;
	}

	public static class MessageDispatcher
	{
		static Dictionary<string, List<MessageHandler>> listeners = new Dictionary<string, List<MessageHandler>>();
		static List<Message> delayed = new List<Message>();
		static MessageDispatcher()
		{
			Engine.onUpdate += () =>
			{
				foreach (Message m in delayed.Where(m => Time.time >= m.Due).ToList()) { delayed.Remove(m); Dispatch(m); }
			};
			Engine.onReset += () => { listeners.Clear(); delayed.Clear(); };
		}

		public static void AddListener(string type, MessageHandler handler, bool immediate = false)
		{
			if (!listeners.TryGetValue(type, out var list)) listeners[type] = list = new List<MessageHandler>();
			list.Add(handler);
		}
		public static void RemoveListener(string type, MessageHandler handler, bool immediate = false)
		{
			if (listeners.TryGetValue(type, out var list)) list.Remove(handler);
		}
		public static void SendMessage(object sender, string type, object data, float delay)
		{
			var m = new Message { Type = type, Data = data, Due = Time.time + delay };
			if (delay > 0) delayed.Add(m); else Dispatch(m);
		}
		static void Dispatch(Message m)
		{
			if (listeners.TryGetValue(m.Type, out var list)) foreach (MessageHandler h in list.ToList()) h(m);
		}
	}
}
