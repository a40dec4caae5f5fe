/*
 * WPF user control; construction loads the layout from its XAML, and nothing else runs here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.PackageTracking
{
    public partial class PackageTrackingListingView : UserControl
    {
        public PackageTrackingListingView()
        {
            InitializeComponent();
        }
    }
}
