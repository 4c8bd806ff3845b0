// Stand-in for Unity IAP's namespace UnityEngine.Purchasing: the game only imports it (Monster.cs) and uses
// nothing from it. A namespace exists in a compiled assembly only through a type, hence the one placeholder.
// Not the real store.
namespace UnityEngine.Purchasing
{
    internal static class NamespacePlaceholder
    {
    }
}
