/*
 * Chooses the grid cell template for a voucher row: undo vouchers get the resource keyed
 * UndoVoucherTemplet, all others AddEditVoucherTemplet, found through the cell's resource lookup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class VouchersCellTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate
            SelectTemplate(object item, DependencyObject container)
        {
            CopyEditTransactionViewModel transaction = (CopyEditTransactionViewModel)item;

            GridViewCell cell = container as GridViewCell;

            // A null item falls through to the add/edit template.
            if (transaction != null && transaction.IsUndoVoucher)
            {
                return (cell.FindResource("UndoVoucherTemplet") as DataTemplate); 
            }
            else
            {
                return (cell.FindResource("AddEditVoucherTemplet") as DataTemplate); 
            }
        }
    }
}
