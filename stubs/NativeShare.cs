// Stand-in for the NativeShare plug-in (the phone's share sheet): the screenshot is taken and written
// to a file, and what would be shared is written through Debug.Log. One object is kept across scenes (KeptAcrossScenes).
using System.Collections;
using System.IO;
using UnityEngine;

public class NativeShare : KeptAcrossScenes<NativeShare>
{
	public void ShareScreenshotWithText(string text)
	{
		StartCoroutine(Share(text));
	}

	IEnumerator Share(string text)
	{
		yield return new WaitForEndOfFrame();
		Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		shot.Apply();
		string path = Path.Combine(Application.persistentDataPath, "share.png");
		File.WriteAllBytes(path, shot.EncodeToPNG());
		Debug.Log("Share: " + text + " with " + path);
	}
}
