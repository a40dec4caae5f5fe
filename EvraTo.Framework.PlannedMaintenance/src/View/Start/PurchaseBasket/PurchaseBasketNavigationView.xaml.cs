/*
 * Code-behind for a WPF user control; InitializeComponent comes from the other half of this
 * partial class, generated from the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PurchaseBasket
{
    /// <summary>
    /// Interaction logic for PurchaseBasketNavigationView.xaml
    /// </summary>
    public partial class PurchaseBasketNavigationView : UserControl
    {
        public PurchaseBasketNavigationView()
        {
            InitializeComponent();
        }
    }
}
