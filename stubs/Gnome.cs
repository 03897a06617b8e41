// Stand-in for gnome-sharp, which no registry here serves: HipoMain imports the
// namespace Gnome and calls nothing in it, so the namespace is empty.
namespace Gnome {
}
