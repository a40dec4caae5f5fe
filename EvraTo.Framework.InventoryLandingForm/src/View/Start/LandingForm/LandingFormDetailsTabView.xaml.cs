/*
 * Code-behind for a WPF user control whose layout is defined in XAML.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingForm
{
    public partial class LandingFormDetailsTabView : UserControl
    {
        public LandingFormDetailsTabView()
        {
            // Builds the XAML-defined content; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
