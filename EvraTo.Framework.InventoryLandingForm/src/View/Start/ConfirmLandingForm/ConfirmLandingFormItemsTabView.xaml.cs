/*
 * Code-behind for a WPF tab user control; the constructor only calls InitializeComponent to build
 * the content that its XAML declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.ConfirmLandingForm
{
    public partial class ConfirmLandingFormItemsTabView : UserControl
    {
        public ConfirmLandingFormItemsTabView()
        {
            InitializeComponent();
        }
    }
}
