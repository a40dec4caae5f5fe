using EvraTo.Framework.Common.Module.ViewModel.RechargeRecovery;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// The entity invoice's recharge dialog: the common recharge dialog (company type and company
    /// a recharge line is charged to), opened from the entity invoice lines, which send the same
    /// values and receive its choice the same way.
    /// </summary>
    public class EntityAddEditRechargeLinesDialogViewModel : AddEditRechargeLinesDialogViewModel
    {
    }
}
