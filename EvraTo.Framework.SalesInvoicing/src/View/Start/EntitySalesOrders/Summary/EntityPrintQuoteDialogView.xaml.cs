/*
 * Gives a WPF user control its code half; construction only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    public partial class EntityPrintQuoteDialogView : UserControl
    {
        public EntityPrintQuoteDialogView()
        {
            // This call must stay first in the constructor.
            InitializeComponent();
        }
    }
}
