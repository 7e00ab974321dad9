// Stand-in for the Boo runtime: CarSpawn only has `using Boo.Lang;`, so an empty namespace compiled
// into the game is all it needs.
namespace Boo.Lang
{
	internal static class Namespace { }
}
