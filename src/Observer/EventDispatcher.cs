using System;
using System.Collections.Generic;
using UnityEngine;

namespace Observer
{
	/// <summary>
	/// Hands each posted event to the listeners registered for its ID, with the sender and the param.
	/// </summary>
	public class EventDispatcher
	{
		static EventDispatcher instance;
		readonly Dictionary<EventID, Action<Component, object>> listeners = new Dictionary<EventID, Action<Component, object>>();

		public static EventDispatcher Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new EventDispatcher();
				}
				return instance;
			}
		}

		public void RegisterListener(EventID eventID, Action<Component, object> callback)
		{
			Action<Component, object> registered;
			listeners.TryGetValue(eventID, out registered);
			listeners[eventID] = registered + callback;
		}

		public void PostEvent(EventID eventID, Component sender, object param)
		{
			Action<Component, object> registered;
			if (listeners.TryGetValue(eventID, out registered))
			{
				registered(sender, param);
			}
		}
	}

	/// <summary>
	/// The game's events; the code names none yet.
	/// </summary>
	public enum EventID
	{
	}
}
