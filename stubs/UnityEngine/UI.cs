// Stand-in for the Unity engine's UI (UnityEngine.UI): an image shows a sprite, a text shows a string.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
