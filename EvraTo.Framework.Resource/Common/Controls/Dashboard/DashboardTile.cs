using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Common.Controls.Dashboard
{
    /// <summary>
    /// A tile of a dashboard: a framed, captioned part that can be maximised.
    /// </summary>
    public class DashboardTile : HeaderedContentControl
    {
        public static readonly DependencyProperty IsMaximizedProperty = DependencyProperty.Register(
            "IsMaximized",
            typeof(bool),
            typeof(DashboardTile),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static DashboardTile()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DashboardTile), new FrameworkPropertyMetadata(typeof(DashboardTile)));
        }

        /// <summary>
        /// Whether the tile fills the dashboard.
        /// </summary>
        public bool IsMaximized
        {
            get { return (bool)GetValue(IsMaximizedProperty); }
            set { SetValue(IsMaximizedProperty, value); }
        }
    }
}
