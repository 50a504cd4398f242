// Stand-in for the HOTween library's namespaces, which MainRoot.cs imports but does not use: placeholders only.
namespace Holoville.HOTween
{
	internal class HOTweenPlaceholder
	{
	}
}

namespace Holoville.HOTween.Plugins
{
	internal class HOTweenPluginsPlaceholder
	{
	}
}
