using System.Windows.Controls;
using SD.Tools.BCLExtensions.SystemRelated;
using Telerik.Windows.Controls;
using EvraTo.Framework.BusinessRuleCollection.Contracts;
using EvraTo.Framework.BusinessRuleCollection.FormElement;
namespace EvraTo.Framework.Common.Module.View.Spares.AddToPurchBasket
{
    public partial class EntStockAddToPurchaseBasketDialogView : UserControl
    {
        public EntStockAddToPurchaseBasketDialogView()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so the header exists. The type name is the
            // translation context, so renaming the class changes the lookup.
            TextBlockHeaderROB.Text = "ROB".TranslateString(GetType().Name);
        }
    }
}
