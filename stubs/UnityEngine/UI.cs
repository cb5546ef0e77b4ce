// Stand-in for the engine's UI namespace (UnityEngine.UI): two scripts import it and use none of its
// types, so it holds one internal placeholder.
namespace UnityEngine.UI
{
	internal static class Placeholder { }
}
