/*
 * Plain holder with no logic or Set calls, mixing public fields and auto-properties for the
 * company, approval and department inputs.
 */
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class EntityDetailNonPOInputParameterViewModel
    {
        public string AccountingCompanyId;
        public AwaitingApprovalInvoiceTypeEnum? AwaitingApprovalInvoiceType { get; set; }
        public EntityInvoiceApprovalStatus Status;
        public bool IsShowAllDepartment;
        public string EntityCompanyName { get; set; }
    }
}
