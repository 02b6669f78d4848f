// Stand-in for the SayGames.Utils and ex2D packages: the files import these namespaces but use nothing of them.
namespace SayGames.Utils
{
}

namespace ex2D
{
}
