// Stand-in for the Unity engine (headless, no rendering): engine namespaces that src names in using directives only
// (UnityEngine.Networking, UnityEngine.SocialPlatforms); nothing in them is called.
namespace UnityEngine.Networking { static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { static class NamespaceMarker { } }
