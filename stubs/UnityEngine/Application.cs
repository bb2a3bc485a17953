// Stand-in for the Unity engine (UnityEngine): the application, time, screen, input, log and JSON,
// with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		public static int targetFrameRate = 60;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		/// <summary>The setting PERSISTENT_DATA_PATH, else a folder under the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bottleflip");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The player loop ends after this frame.</summary>
		public static void Quit()
		{
			PlayerLoop.quit = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Time
	{
		internal const float fixedDeltaTime = 0.02f;

		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1080; }
		}

		public static int height
		{
			get { return 1920; }
		}
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>The touch reads as the mouse's left button; the host sets it for one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool down, up;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		internal static void Clear()
		{
			keys.Clear();
			down = up = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>Public fields to and from JSON, enums as numbers; null or empty text gives null.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		public static T FromJson<T>(string json)
		{
			return string.IsNullOrEmpty(json) ? default(T) : JsonSerializer.Deserialize<T>(json, options);
		}
	}
}
