// Stand-in for the Unity engine's networking (UnityEngine.Networking): the game only names the
// namespace in a using, so the namespace is all there is.
namespace UnityEngine.Networking
{
	internal static class NamespaceOnly
	{
	}
}
