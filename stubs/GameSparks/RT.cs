// Stand-in for the GameSparks SDK's real-time namespace (GameSparks.RT), which the game only names in a `using`.
namespace GameSparks.RT
{
	static class Namespace { }
}
