// Stand-in for the iTween plug-in's path component: a named path of nodes laid in a scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName;
	public List<Vector3> nodes = new List<Vector3>();

	/// <summary>The nodes of the scene's path of that name.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath path in PlayerLoop.FindAll<iTweenPath>())
		{
			if (path.pathName == requestedName)
			{
				return path.nodes.ToArray();
			}
		}
		return null;
	}
}
