using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Common.Controls.Dashboard
{
    /// <summary>
    /// A dashboard page: hosts the layout of its tiles under a title.
    /// </summary>
    public class Dashboard : HeaderedContentControl
    {
        static Dashboard()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Dashboard), new FrameworkPropertyMetadata(typeof(Dashboard)));
        }
    }
}
