// Stand-in for namespaces that game files only name in a `using` (their packages are not part of the game).
namespace GameCore
{
    static class Namespace { }
}

namespace AssemblyCSharp
{
    static class Namespace { }
}

namespace GameDataEditor
{
    static class Namespace { }
}

namespace Minigame.dalrerio
{
    static class Namespace { }
}

namespace Minigame.dalrerio.Ai
{
    static class Namespace { }
}
