/*
 * Code-behind for a WPF user control; the constructor's only step is loading the XAML markup that
 * declares the view.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingFormDetails
{
    /// <summary>
    /// Interaction logic for LandingFormItemDetailsTabView.xaml
    /// </summary>
    public partial class LandingFormItemDetailsTabView : UserControl
    {
        public LandingFormItemDetailsTabView()
        {
            this.InitializeComponent();
        }
    }
}
