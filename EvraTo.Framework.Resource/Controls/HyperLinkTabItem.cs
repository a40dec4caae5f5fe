using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A tab whose header looks like a hyperlink.
    /// </summary>
    public class HyperLinkTabItem : TabItem
    {
    }
}
