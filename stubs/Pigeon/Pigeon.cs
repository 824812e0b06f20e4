// Stand-in for the Pigeon plug-in: only its namespace, which StartScreenGUI imports.
namespace Pigeon
{
}
