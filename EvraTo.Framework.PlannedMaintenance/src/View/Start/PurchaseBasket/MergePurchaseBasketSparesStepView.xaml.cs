/*
 * WPF user control code-behind with no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PurchaseBasket
{
    /// <summary>
    /// Interaction logic for MergePurchaseBasketSparesStepView.xaml
    /// </summary>
    public partial class MergePurchaseBasketSparesStepView : UserControl
    {
        public MergePurchaseBasketSparesStepView()
        {
            // Builds the element tree declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
