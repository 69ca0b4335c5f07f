// Stand-in for the Prime31 plugins: only the namespace is imported.
namespace Prime31
{
	static class Prime31Namespace { }
}
