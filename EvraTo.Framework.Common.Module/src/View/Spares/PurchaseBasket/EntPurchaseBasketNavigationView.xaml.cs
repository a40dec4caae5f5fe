/*
 * Code-behind for a navigation user control that loads its XAML layout, then sets three header
 * captions, each through TranslateString.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.Spares.PurchaseBasket
{
    public partial class EntPurchaseBasketNavigationView : UserControl
    {
        public EntPurchaseBasketNavigationView()
        {
            this.InitializeComponent();
            // The control's type name goes with each key, so all three captions share one lookup
            // context.
            TextBlockHeaderUnitOfMeasure.Text = "Unit".TranslateString(GetType().Name);
            TextBlockROB.Text = "ROB".TranslateString(GetType().Name);
            TextBlockPendingOrders.Text = "Pending Orders".TranslateString(GetType().Name);
        }
    }
}
