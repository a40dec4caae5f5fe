/*
 * Code-behind for the invoice memo dialog view. It has no state or handlers of its own, so the
 * dialog's behavior comes from its markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Models.Search;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using EvraTo.Framework.Common.Module.View.CreateMemo;

namespace EvraTo.Framework.Common.Module.View.EntityInvoiceMemo
{
    /// <summary>
    /// Interaction logic for EntityInvoiceCreateMemoDialogView.xaml
    /// </summary>
    public partial class EntityInvoiceCreateMemoDialogView 
    {
        public EntityInvoiceCreateMemoDialogView()
        {
            // Must run in the constructor, because elements declared in the markup are null until
            // it does.
            InitializeComponent();            
        }
    }
}
