// Stand-in for PlayMaker's utility namespace (HutongGames.Utility): src/ only names it in `using` lines,
// so the namespace exists and holds nothing that src/ calls.
namespace HutongGames.Utility
{
internal static class Placeholder { }
}
