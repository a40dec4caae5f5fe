/*
 * Code-behind for a WPF user control that has no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PurchaseBasket
{
    public partial class MergePurchaseBasketComponentStepView : UserControl
    {
        public MergePurchaseBasketComponentStepView()
        {
            InitializeComponent();
        }
    }
}
