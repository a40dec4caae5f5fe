/*
 * Code-behind for a WPF user control whose constructor only loads the markup, so any behaviour
 * lives in the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PurchaseBasket
{
    /// <summary>
    /// Interaction logic for MergePurchaseBasketItemView.xaml
    /// </summary>
    public partial class MergePurchaseBasketItemView : UserControl
    {
        public MergePurchaseBasketItemView()
        {
            InitializeComponent();
        }
    }
}
