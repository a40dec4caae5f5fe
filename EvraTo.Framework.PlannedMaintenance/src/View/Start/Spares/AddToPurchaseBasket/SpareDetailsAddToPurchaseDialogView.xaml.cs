/*
 * Code-behind for a WPF user control; the constructor does nothing beyond loading its XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.AddToPurchaseBasket;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.AddToPurchaseBasket
{
    public partial class SpareDetailsAddToPurchaseDialogView : UserControl
    {
        public SpareDetailsAddToPurchaseDialogView()
        {
            // Creates the content declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
