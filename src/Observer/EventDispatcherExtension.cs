using Observer;
using System;
using UnityEngine;

namespace Observer
{
	/// <summary>
	/// Lets any MonoBehaviour use the shared EventDispatcher singleton, passing itself as the
	/// sender.
	/// </summary>
	public static class EventDispatcherExtension
	{
		public static void RegisterListener(this MonoBehaviour sender, EventID eventID, Action<Component, System.Object> callback)
		{
			// sender is not passed on; only the event id and callback are registered.
			EventDispatcher.Instance.RegisterListener(eventID, callback);
		}

		public static void PostEvent(this MonoBehaviour sender, EventID eventID, System.Object param)
		{
			EventDispatcher.Instance.PostEvent(eventID, sender, param);
		}

		public static void PostEvent(this MonoBehaviour sender, EventID eventID)
		{
			// Posts with a null parameter.
			EventDispatcher.Instance.PostEvent(eventID, sender, null);
		}
	}
}
