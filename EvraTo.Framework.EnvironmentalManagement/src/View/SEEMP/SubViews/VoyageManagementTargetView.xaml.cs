/*
 * Constructs a WPF user control; its layout and content come from paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for VoyageManagementTargetView.xaml
    /// </summary>
    public partial class VoyageManagementTargetView : UserControl
    {
        public VoyageManagementTargetView()
        {
            // Loads the markup so the control's named elements exist after construction.
            this.InitializeComponent();
        }
    }
}
