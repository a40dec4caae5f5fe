using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The tab control of the views.
    /// </summary>
    public class VTabControl : TabControl
    {
    }
}
