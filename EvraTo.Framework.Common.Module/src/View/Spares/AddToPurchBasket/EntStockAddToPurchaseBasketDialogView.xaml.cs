/*
 * Code-behind for a dialog user control that loads its XAML layout, then sets one header caption
 * through TranslateString.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.Spares.AddToPurchBasket
{
    public partial class EntStockAddToPurchaseBasketDialogView : UserControl
    {
        public EntStockAddToPurchaseBasketDialogView()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates the TextBlockHeaderROB element from
            // the XAML.
            TextBlockHeaderROB.Text = "ROB".TranslateString(GetType().Name);
        }
    }
}
