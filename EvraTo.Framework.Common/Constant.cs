using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Names the framework's modules share.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The identifier and caption of an "all" choice in a filter list.
        /// </summary>
        public const string All = "All";

        /// <summary>
        /// The title of the dialog that assigns or changes the responsibility of defects.
        /// </summary>
        public const string AssignChangeResponsibility = "Assign / Change Responsibility";

        /// <summary>
        /// The columns of the non-PO invoice import's header sheet, in template order; an imported sheet must have exactly these.
        /// </summary>
        public static readonly List<string> NonPoInvoiceHeaderImportColumnList = new List<string>
        {
            "Invoice Type",
            "Coy Id",
            "Cmp Id",
            "Project",
            "Currency",
            "Invoice No",
            "Amount",
            "Department",
            "Invoice Date",
            "Payment Term",
            "Description",
            "ATC Code",
            "Net Value",
            "KID No"
        };

        /// <summary>
        /// The columns of the non-PO invoice import's detail line sheet, in template order; an imported sheet must have exactly these.
        /// </summary>
        public static readonly List<string> NonPoInvoiceDetailLineImportColumnList = new List<string>
        {
            "Coy Id",
            "Invoice No",
            "Rec No",
            "Acc Id",
            "Amount",
            "Text",
            "Recharge Company",
            "Recharge Type",
            "Vessel",
            "Dept",
            "Employee",
            "Project",
            "Group",
            "Expense",
            "Aux 7",
            "Aux 8",
            "Aux 9",
            "HFM C1",
            "HFM C3"
        };

        /// <summary>
        /// The columns of the non-PO invoice import's recovery line sheet, in template order; an imported sheet must have exactly these.
        /// </summary>
        public static readonly List<string> NonPoInvoiceRecoveryLineImportColumnList = new List<string>
        {
            "Coy Id",
            "Invoice No",
            "Rec No",
            "Acc Id",
            "Amount",
            "Recovery Text",
            "Recovery Type",
            "Recovery Company",
            "Vessel",
            "Dept",
            "Employee",
            "Project",
            "Group",
            "Expense",
            "Aux 7",
            "Aux 8",
            "Aux 9",
            "HFM C1",
            "HFM C3"
        };

        /// <summary>
        /// The source type keys (AstId) of the invoices raised without a purchase order.
        /// </summary>
        public static readonly List<string> NonPoAstIds = new List<string>
        {
            EnumsHelper.GetKeyValue(AccountsSourceType.NonPoInvoice),
            EnumsHelper.GetKeyValue(AccountsSourceType.MultiInvoiceNonPO),
            EnumsHelper.GetKeyValue(AccountsSourceType.UploadNonPoInvoice)
        };

        /// <summary>
        /// The origin keys (InhOrigin) of the invoices raised without a purchase order.
        /// </summary>
        public static readonly List<string> NonPoInhOrigins = new List<string>
        {
            EnumsHelper.GetKeyValue(OriginType.CrewTravelInvoice),
            EnumsHelper.GetKeyValue(OriginType.CrewWagesInvoice),
            EnumsHelper.GetKeyValue(OriginType.VesselCashInvoice),
            EnumsHelper.GetKeyValue(OriginType.DisbursementsInvoice),
            EnumsHelper.GetKeyValue(OriginType.SundryInvoice),
            EnumsHelper.GetKeyValue(OriginType.CateringInvoice)
        };
    }
}
