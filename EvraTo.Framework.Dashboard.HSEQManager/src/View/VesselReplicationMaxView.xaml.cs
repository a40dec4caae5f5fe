/*
 * Code-behind for a user control that only loads the content defined in its XAML, with no logic of
 * its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View
{
    /// <summary>
    /// Interaction logic for VesselReplicationMaxView.xaml
    /// </summary>
    public partial class VesselReplicationMaxView : UserControl
    {
        public VesselReplicationMaxView()
        {
            this.InitializeComponent();
        }
    }
}
