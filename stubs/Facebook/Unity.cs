// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the game only names the namespace in a
// using, so the namespace is all there is.
namespace Facebook.Unity
{
	internal static class NamespaceOnly
	{
	}
}
