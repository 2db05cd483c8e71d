// Stand-in for the Kyub helper library's namespace Kyub.Extensions: the scripts import it but use nothing from it.
namespace Kyub.Extensions
{
    static class NamespaceMarker { }
}
