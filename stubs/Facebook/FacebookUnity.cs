// Stand-in for the Facebook SDK: only the namespace Facebook.Unity that ScoreStore.cs and
// RankingManager.cs name in `using` lines (nothing in it is called).
namespace Facebook.Unity
{
    internal static class Placeholder { }
}
