using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The side list of a start view: a header above the list content.
    /// </summary>
    public class SideListControl : HeaderedContentControl
    {
        static SideListControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SideListControl), new FrameworkPropertyMetadata(typeof(SideListControl)));
        }
    }
}
