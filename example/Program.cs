using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: opens the menu, then reads one command a line (see README.md) until the input ends or
/// the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
			{
				Console.WriteLine("> " + line);
			}
			if (!Do(line))
			{
				break;
			}
		}
	}

	public static void Start()
	{
		PlayerLoop.Reset();
		// Standing for the phone: its picture folder.
		Directory.CreateDirectory("/mnt/sdcard/DCIM/Inde/");
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
		PlayerLoop.Frame();
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public static bool Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		switch (words[0])
		{
			case "tap":
				Tap(words[1], words.Length > 2 ? new object[] { int.Parse(words[2]) } : null);
				break;
			case "key":
				PlayerLoop.PressKey(KeyCode.Escape);
				break;
			case "swipe":
				PlayerLoop.Touch(new Vector3(Number(words[1]), Number(words[2])), true);
				PlayerLoop.Frame();
				PlayerLoop.Touch(new Vector3(Number(words[3]), Number(words[4])), false);
				break;
			case "hit":
			case "leave":
			case "enter":
				Contact(words[0], words[1], words.Length > 2 ? Number(words[2]) : 0f);
				break;
			case "wait":
				for (int frames = (int)Math.Round(Number(words[1]) * Application.targetFrameRate); frames > 1; frames--)
				{
					if (!PlayerLoop.Frame())
					{
						return false;
					}
				}
				break;
			case "screen":
				foreach (Text text in PlayerLoop.FindAll<Text>())
				{
					if (text.enabled)
					{
						Console.WriteLine(text.name + ": " + text.text);
					}
				}
				foreach (Image image in PlayerLoop.FindAll<Image>())
				{
					if (image.enabled)
					{
						Vector3 at = image.transform.position;
						Console.WriteLine(image.name + ": [" + (image.sprite == null ? "" : image.sprite.name) + "] at " + Math.Round(at.x) + "," + Math.Round(at.y));
					}
				}
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				return true;
		}
		return PlayerLoop.Frame();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// A button's On Click: the public method on the active component of the scene that has it.
	static void Tap(string method, object[] args)
	{
		foreach (MonoBehaviour behaviour in PlayerLoop.FindAll<MonoBehaviour>())
		{
			MethodInfo m = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			if (m != null)
			{
				try
				{
					m.Invoke(behaviour, args);
				}
				catch (TargetInvocationException e)
				{
					Console.Error.WriteLine(e.InnerException);
				}
				return;
			}
		}
		Console.WriteLine("no button for " + method);
	}

	// hit: the bottle comes to rest on top of the object, tilted by the angle, and both get
	// OnCollisionEnter. leave: OnCollisionExit to both. enter: OnTriggerEnter to the bottle.
	static void Contact(string kind, string name, float angle)
	{
		GameObject bottle = GameObject.FindGameObjectWithTag("Bottle");
		GameObject other = PlayerLoop.Find(name);
		if (bottle == null || other == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		if (kind == "hit")
		{
			Rigidbody body = bottle.GetComponent<Rigidbody>();
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
			body.Sleep();
			Collider ground = other.GetComponent<Collider>();
			Vector3 at = other.transform.position, scale = other.transform.localScale;
			float halfWidth = ground.size.x * scale.x / 2;
			float x = Math.Clamp(bottle.transform.position.x, at.x - halfWidth, at.x + halfWidth);
			float y = at.y + ground.size.y * scale.y / 2 + bottle.GetComponent<Collider>().size.y / 2;
			bottle.transform.position = new Vector3(x, y, bottle.transform.position.z);
			bottle.transform.rotation = Quaternion.Euler(0f, 0f, angle);
		}
		PlayerLoop.Contact(bottle, other, kind == "hit" ? "OnCollisionEnter" : kind == "leave" ? "OnCollisionExit" : "OnTriggerEnter");
	}
}
