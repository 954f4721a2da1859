// Stand-in for UnityEngine.UI (Unity's uGUI): only named by using directives.
namespace UnityEngine.UI {
	internal class Placeholder { }
}
