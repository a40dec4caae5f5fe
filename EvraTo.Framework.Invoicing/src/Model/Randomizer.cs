/*
 * Builds fixed in-memory lists of invoice view models for the invoicing screens, with every field
 * value written as a literal rather than read from a service or computed. The five static methods
 * share no fields: each call constructs a fresh list and fresh view model objects, so a caller may
 * change its result without affecting later calls. The navigation context passed in goes unchanged
 * into every view model of the returned list. The non-PO details method also passes its callback
 * and vessel name through to each row. Nothing in the class draws random values, so repeated calls
 * return equal data in the same order, and the methods can be called in any order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels;

namespace EvraTo.Framework.Invoicing.Model
{
    /// <summary>
    /// Declares no fields and keeps no state between calls, so the methods are called on the type
    /// itself and nothing needs to be set up before them.
    /// </summary>
    public class Randomizer
    {
        /// <summary>
        /// Returns eight per-vessel summary rows, each wrapping a new InvoiceSummaryForApproval in
        /// a view model bound to the given context. Although the method is declared async, its body
        /// awaits nothing, so it runs to completion synchronously and the task is already finished
        /// when the caller receives it. Any exception thrown by a view model constructor is
        /// captured in that task and surfaces when the caller awaits it, not at the call itself.
        /// </summary>
        public static async Task<List<InvoiceSummaryForApprovalViewModel>> GetNonPOHeader(INavigationContext context)
        {
            // The last four entries reuse the four count sets of the first four in the same order,
            // so any total over the list is twice the total of the first four. For InvoiceCount,
            // 15 + 22 + 19 + 26 = 82, giving 164 for the whole list. Non-coded accounts go from 16
            // to 32, disputed invoices from 17 to 34 and invoices older than three months from 13
            // to 26.
            List<InvoiceSummaryForApprovalViewModel> selectedVesselManagement = new List<InvoiceSummaryForApprovalViewModel>
            {
                new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval
                {
                    VesselName = "SILVER WHISPER",
                    AccountingCompanyId = "TQAH",
                    InvoiceCount=15,
                    NonCodedAcountCount=3,
                    DisputeInvoiceCount=2,
                    ThreeMonthsOlderInvoiceCount=2
                },
                    context),
                new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval{
                    VesselName = "AMAZON EXPRESS ",
                    AccountingCompanyId = " 3485",
                    InvoiceCount=22,
                    NonCodedAcountCount=4,
                    DisputeInvoiceCount=5,
                    ThreeMonthsOlderInvoiceCount=1
                },
                    context),
                new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval(){
                VesselName = "POTI ",
                AccountingCompanyId = " 3486",
                InvoiceCount=19,
                NonCodedAcountCount=2,
                DisputeInvoiceCount=2,
                ThreeMonthsOlderInvoiceCount=4
                },
                    context),
                new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval(){
                    VesselName = "ESTERN POWER ",
                AccountingCompanyId = " 1037",
                InvoiceCount=26,
                NonCodedAcountCount=7,
                DisputeInvoiceCount=8,
                ThreeMonthsOlderInvoiceCount=6
                },
                    context),
                new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval(){
                    VesselName = "CEDARGLEN ",
                AccountingCompanyId = " 1094",
                InvoiceCount=15,
                NonCodedAcountCount=3,
                DisputeInvoiceCount=2,
                ThreeMonthsOlderInvoiceCount=2
                },context ),
                new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval(){
                    VesselName = "FRONT COMMANDER (PF) ",
                AccountingCompanyId = " 1195",
                InvoiceCount=22,
                NonCodedAcountCount=4,
                DisputeInvoiceCount=5,
                ThreeMonthsOlderInvoiceCount=1
                },context ),
                new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval(){
                    VesselName = "PHOENIX BETA ",
                AccountingCompanyId = " PANA",
                InvoiceCount=19,
                NonCodedAcountCount=2,
                DisputeInvoiceCount=2,
                ThreeMonthsOlderInvoiceCount=4
                },context ),
                new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval(){
                    VesselName = "STORNES ",
                AccountingCompanyId = " 3632",
                InvoiceCount=26,
                NonCodedAcountCount=7,
                DisputeInvoiceCount=8,
                ThreeMonthsOlderInvoiceCount=6
                },context)
            };

            // The task result is this same list object, built fresh on this call, so adding or
            // removing rows in it changes nothing that a later call returns.
            return selectedVesselManagement;
        }

        /// <summary>
        /// Returns eight invoice rows for the vessel named by company, which is copied into
        /// VesselName of every row. Nothing here checks or trims that argument, so whatever value
        /// is passed, including null, reaches every row as given. The same context and action
        /// references are handed to each view model constructor, so all rows share one callback,
        /// and when it is invoked depends on that view model class. As with the header method,
        /// there is no await, so the method completes synchronously inside the returned task.
        /// </summary>
        public static async Task<List<NonPOInvoiceForApprovalViewModel>> GetNonPODetailsInvoice(string company, INavigationContext context, System.Action action)
        {
            // The status mix lets grouping and filtering be exercised: rows one, two and seven are
            // New, three and four are Posted, and five, six and eight are PartialyPosted.
            // Currencies split into two USD, four GBP and two EUR rows. Every row has DetailsCount
            // 1, the same department name and the same AccountingCompanyId literal, whatever
            // company is passed. InvoiceAmount and InvoiceAmountUSD are separate literals on each
            // row, and neither is derived from the other here.
            List<NonPOInvoiceForApprovalViewModel> selectedInvoice = new List<NonPOInvoiceForApprovalViewModel>
            {
                new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval
                {
                    VesselName = company,
                    AccountingCompanyId = "TQAH",
                    SupplierName = "Seatec Inspection",
                    InvoiceText = "",
                    InvoiceNumber = "565635",
                    InvoiceDueDate = System.DateTime.Parse("2016/05/23"),
                    MaxAccountNumber = "565658",
                    DetailsCount = 1,
                    InvoiceCurrency = "USD",
                    InvoiceAmount = 4646,
                    InvoiceAmountUSD =65666,
                    DepartmentName = "Accounts",
                    ApprovalStatus= InvoiceApprovalStatus.New,
                    InvoiceSource="Travel Interface"
                },
                    context,action),
                new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval(){
                    VesselName = company,
                    AccountingCompanyId = "TQAH",
                    SupplierName = "GT Maritime",
                    InvoiceText = "",
                    InvoiceNumber = "1366996",
                    InvoiceDueDate = System.DateTime.Parse("2016/01/19"),
                    MaxAccountNumber = "989865",
                    DetailsCount = 1,
                    InvoiceCurrency = "GBP",
                    InvoiceAmount =964.65M,
                    InvoiceAmountUSD =464.56M,
                    DepartmentName = "Accounts",
                    ApprovalStatus=InvoiceApprovalStatus.New,
                    InvoiceSource="Catering Interface"
                },
                    context,action),
                new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval(){
                VesselName = company,
                AccountingCompanyId = "TQAH",
                SupplierName = "Maritime",
                InvoiceText = "",
                InvoiceNumber = "236565",
                InvoiceDueDate = System.DateTime.Parse("2016/03/22"),
                MaxAccountNumber = "565956",
                DetailsCount = 1,
                InvoiceCurrency = "GBP",
                InvoiceAmount =23.26M,
                InvoiceAmountUSD =6546.66M,
                DepartmentName = "Accounts",
                    ApprovalStatus=InvoiceApprovalStatus.Posted,
                    InvoiceSource="Catering Interface"
                },
                    context,action),
                new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval(){
                    VesselName = company,
                AccountingCompanyId = "TQAH",
                SupplierName = "Maritime",
                InvoiceText = "",
                InvoiceNumber = "896565",
                InvoiceDueDate = System.DateTime.Parse("2016/11/26"),
                MaxAccountNumber = "235665",
                DetailsCount = 1,
                InvoiceCurrency = "EUR",
                InvoiceAmount =996.66M,
                InvoiceAmountUSD =2464.56M,
                DepartmentName = "Accounts",
                    ApprovalStatus=InvoiceApprovalStatus.Posted,
                    InvoiceSource="Travel Interface"
                },
                    context,action),
                new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval(){
                    VesselName = company,
                AccountingCompanyId = "TQAH",
                SupplierName = "Seatec Inspection",
                InvoiceText = "",
                InvoiceNumber = "235656",
                InvoiceDueDate = System.DateTime.Parse("2016/12/15"),
                MaxAccountNumber = "963658",
                DetailsCount = 1,
                InvoiceCurrency = "EUR",
                InvoiceAmount =26.25M,
                InvoiceAmountUSD =326.6M,
                DepartmentName = "Accounts",
                ApprovalStatus=InvoiceApprovalStatus.PartialyPosted,
                    InvoiceSource="Travel Interface"
                },
                    context,action),
                new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval(){
                    VesselName = company,
                AccountingCompanyId = "TQAH",
                SupplierName = "GT Maritime",
                InvoiceText = "",
                InvoiceNumber = "989562",
                InvoiceDueDate = System.DateTime.Parse("2016/05/06"),
                MaxAccountNumber = "325632",
                DetailsCount = 1,
                InvoiceCurrency = "GBP",
                InvoiceAmount =964.65M,
                InvoiceAmountUSD =464.56M,
                DepartmentName = "Accounts",
                ApprovalStatus=InvoiceApprovalStatus.PartialyPosted,
                InvoiceSource="Travel Interface"
                },
                    context,action),
                new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval(){
                    VesselName = company,
                AccountingCompanyId = "TQAH",
                SupplierName = "Seatec Inspection",
                InvoiceText = "",
                InvoiceNumber = "235659",
                InvoiceDueDate = System.DateTime.Parse("2016/09/15"),
                MaxAccountNumber = "125563",
                DetailsCount = 1,
                InvoiceCurrency = "USD",
                InvoiceAmount =964.65M,
                InvoiceAmountUSD =2546.66M,
                DepartmentName = "Accounts",
                    ApprovalStatus=InvoiceApprovalStatus.New,
                    InvoiceSource="Catering Interface"
                },
                    context,action),
                new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval(){
                    VesselName = company,
                AccountingCompanyId = "TQAH",
                SupplierName = "GT Maritime",
                InvoiceText = "",
                InvoiceNumber = "9895655",
                InvoiceDueDate = System.DateTime.Parse("2016/06/26"),
                MaxAccountNumber = "256586",
                DetailsCount = 1,
                InvoiceCurrency = "GBP",
                InvoiceAmount =964.65M,
                InvoiceAmountUSD =2164.6M,
                DepartmentName = "Accounts",
                ApprovalStatus=InvoiceApprovalStatus.PartialyPosted,
                InvoiceSource="Travel Interface"
                },
                    context,action),
            };
            // The trailing comma after the last initializer entry is allowed by C# and adds no
            // element, so the list holds exactly eight rows.
            return selectedInvoice;
        }

        /// <summary>
        /// Builds six approval rows, each constructed with the context and a null second argument
        /// and then filled through an object initializer. The initializer's property setters
        /// therefore run only after the constructor has finished. Unlike the two non-PO methods,
        /// this one is not async and returns the list directly.
        /// </summary>
        public static List<ApproveInvoiceViewModel> GetInvoicesToBeApproved(INavigationContext context)
        {
            // Rows are numbered one to six both in the InvoiceNumber suffix and in the voucher
            // sequence, and all are in USD; only the fourth is DistributionDone and the rest are
            // New. The amounts sum to 5203.00: 1250.50 + 1350.50 + 1550.50 = 4151.50 for the first
            // three rows and 250.50 + 350.50 + 450.50 = 1051.50 for the last three.
            var invoice = new List<ApproveInvoiceViewModel>
            {
                new ApproveInvoiceViewModel(context,null)
                {
                    // These properties are set on the view model itself rather than on an inner
                    // record passed to its constructor, so whatever logic those setters hold runs
                    // once per row while the list is built.
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-1",
                    VoucherNumber = "170001PI",
                    Supplier = "United Parts Supplier",
                Amount = 1250.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-2",
                    VoucherNumber = "170002PI",
                    Supplier = "United Parts Supplier",
                     Amount = 1350.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-3",
                    VoucherNumber = "170003PI",
                    Supplier = "New Berlin Co-operation",
                     Amount = 1550.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-4",
                    VoucherNumber = "170004PI",
                    Supplier = "Harbourline Parts Supplier",
                     Amount = 250.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.DistributionDone
                },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-5",
                    VoucherNumber = "170005PI",
                    Supplier = "British Engineering",
                     Amount = 350.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                 },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-6",
                    VoucherNumber = "170006PI",
                    Supplier = "British Engineering",
                     Amount = 450.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                 }
             };
            // Returned without copying, so the caller owns this freshly built list outright.
            return invoice;
        }

        /// <summary>
        /// Produces the same six rows, field for field and in the same order, as
        /// GetInvoicesToBeApproved, but typed as EntityApproveInvoiceViewModel. The two methods
        /// share no data, so a value edited in one list is not reflected in the other. Both must be
        /// changed together if the two screens are to keep showing matching invoices.
        /// </summary>
        public static List<EntityApproveInvoiceViewModel> GetEntityInvoicesToBeApproved(INavigationContext context)
        {
            // Every row gets the context and a null second argument, as in the non-entity list.
            // Because InvoiceNumber and VoucherNumber repeat that list's values exactly, a row
            // from one list cannot be told apart from its counterpart by those fields alone.
            var invoice = new List<EntityApproveInvoiceViewModel>
            {
                new EntityApproveInvoiceViewModel(context,null)
                {
                    // Initializer values and order match the non-entity builder: the fourth row is
                    // DistributionDone, all others are New, and the six amounts again total
                    // 5203.00.
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-1",
                    VoucherNumber = "170001PI",
                    Supplier = "United Parts Supplier",
                Amount = 1250.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                },
                new EntityApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-2",
                    VoucherNumber = "170002PI",
                    Supplier = "United Parts Supplier",
                     Amount = 1350.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                },
                new EntityApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-3",
                    VoucherNumber = "170003PI",
                    Supplier = "New Berlin Co-operation",
                     Amount = 1550.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                },
                new EntityApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-4",
                    VoucherNumber = "170004PI",
                    Supplier = "Harbourline Parts Supplier",
                     Amount = 250.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.DistributionDone
                },
                new EntityApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-5",
                    VoucherNumber = "170005PI",
                    Supplier = "British Engineering",
                     Amount = 350.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                 },new EntityApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-6",
                    VoucherNumber = "170006PI",
                    Supplier = "British Engineering",
                     Amount = 450.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New
                 }
             };
            // Returned directly like the other synchronous builders; the method holds no reference
            // to the list after returning it.
            return invoice;
        }

        /// <summary>
        /// Returns the same six invoices as GetInvoicesToBeApproved with an approval outcome added
        /// to each: IsInvoiceApproved is true for rows one, two, five and six and false for rows
        /// three and four. Only the two rows that are not approved set Errors. The approved rows
        /// leave Errors at whatever value the view model gives it when constructed.
        /// </summary>
        public static List<ApproveInvoiceViewModel> GetInvoicesApprovedAndErrored(INavigationContext context)
        {
            // Worked split of the amounts: the approved rows give 1250.50 + 1350.50 + 350.50 +
            // 450.50 = 3402.00, and the rows that are not approved give 1550.50 + 250.50 =
            // 1801.00. Together these make the 5203.00 of the pending list. The rows that are not
            // approved carry three messages in all, two on the third row and one on the fourth, so
            // per-row error counts of 2 and 1 are what a display of this list should show.
            var invoice = new List<ApproveInvoiceViewModel>
            {
                new ApproveInvoiceViewModel(context,null)
                {
                    // ApprovalStatus keeps its pending value, New or DistributionDone, even on
                    // rows where IsInvoiceApproved is true. In this list, approval is carried by
                    // the flag, not by the status.
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-1",
                    VoucherNumber = "170001PI",
                    Supplier = "United Parts Supplier",
                Amount = 1250.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New,
                    IsInvoiceApproved = true
                },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-2",
                    VoucherNumber = "170002PI",
                    Supplier = "United Parts Supplier",
                     Amount = 1350.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New,
                    IsInvoiceApproved = true
                },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-3",
                    VoucherNumber = "170003PI",
                    Supplier = "New Berlin Co-operation",
                     Amount = 1550.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New,
                    Errors=new List<string>(){"This invoice still has at least one detail line allocated to account ZP.","There already is an invoice with this supplier and invoice number."},
                    IsInvoiceApproved = false
                },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-4",
                    VoucherNumber = "170004PI",
                    Supplier = "Harbourline Parts Supplier",
                     Amount =250.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.DistributionDone,
                    Errors=new List<string>(){"Invoice details counts did not match with group member"},
                    IsInvoiceApproved = false
                },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-5",
                    VoucherNumber = "170005PI",
                    Supplier = "British Engineering",
                     Amount = 350.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New,
                    IsInvoiceApproved = true
                 },
                new ApproveInvoiceViewModel(context,null)
                {
                    AccountingCompanyId = "TQAH",
                    InvoiceNumber = "A12B21256-6",
                    VoucherNumber = "170006PI",
                    Supplier = "British Engineering",
                     Amount = 450.50M,
                    Currency = "USD",
                    ApprovalStatus = InvoiceApprovalStatus.New,
                    IsInvoiceApproved = true
                 }
             };
            // The caller receives a new list on every call, so marking rows or clearing errors in
            // one result leaves the next call's rows untouched.
            return invoice;
        }
    }
}
