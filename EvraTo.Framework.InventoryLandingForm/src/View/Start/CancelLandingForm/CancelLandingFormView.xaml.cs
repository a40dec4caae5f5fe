/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent, so all of
 * its content and behaviour live in the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.CancelLandingForm
{
    public partial class CancelLandingFormView : UserControl
    {
        public CancelLandingFormView()
        {
            InitializeComponent();
        }
    }
}
