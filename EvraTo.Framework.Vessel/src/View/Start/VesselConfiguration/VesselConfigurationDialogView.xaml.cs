/*
 * Code-behind for the vessel configuration dialog control, whose constructor only loads the layout
 * declared in its XAML.
 */
namespace EvraTo.Framework.Vessel.View.Start.VesselConfiguration
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VesselConfigurationDialogView.xaml
    /// </summary>
    public partial class VesselConfigurationDialogView : UserControl
    {
        public VesselConfigurationDialogView()
        {
            InitializeComponent();
        }
    }
}
