// Stand-in for the Unity engine's UI namespaces: the game only names them in using directives.
namespace UnityEngine.UI { internal static class Namespace { } }
namespace UnityEngine.EventSystems { internal static class Namespace { } }
