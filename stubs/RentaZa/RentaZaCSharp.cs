// Stand-in for the RentaZaCSharp library's namespaces: the game imports them but calls nothing in them.
namespace RentaZaCSharp.String { internal static class NamespaceMarker { } }
namespace RentaZaCSharp.Utils { internal static class NamespaceMarker { } }
namespace RentaZaCSharp.Lib { internal static class NamespaceMarker { } }
