// Stand-in for Vectrosity (third-party line drawing plug-in): only named by using directives.
namespace Vectrosity {
	internal class Placeholder { }
}
