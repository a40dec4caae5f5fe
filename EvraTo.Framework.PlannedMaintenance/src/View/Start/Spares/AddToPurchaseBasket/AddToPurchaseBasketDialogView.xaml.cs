/*
 * WPF user control code-behind whose layout is declared entirely in its paired XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.AddToPurchaseBasket;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.AddToPurchaseBasket
{
    public partial class AddToPurchaseBasketDialogView : UserControl
    {
        public AddToPurchaseBasketDialogView()
        {
            // Loads the XAML markup; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
