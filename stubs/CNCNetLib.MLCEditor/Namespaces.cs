// Stand-in for the maker's controller library CNCNetLib (as 003_MLCEditor uses it): the namespaces
// that 003 only imports with `using`. A namespace is visible to another assembly only through a
// type in it, so each holds one empty internal class.
namespace CNCNetData { internal static class NamespaceMarker { } }
namespace CNCNetData.MLCData { internal static class NamespaceMarker { } }
namespace CNCNetComm.MLC { internal static class NamespaceMarker { } }
namespace CNCNetLib.MDBClass { internal static class NamespaceMarker { } }
namespace CNCNetLib.MDBManage { internal static class NamespaceMarker { } }
