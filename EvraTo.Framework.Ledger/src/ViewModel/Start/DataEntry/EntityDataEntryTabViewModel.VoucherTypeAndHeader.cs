/*
 * Part of the ledger data-entry tab view model that deals with the voucher type and the voucher
 * header. GetEnumBasedOnVoucherType maps the tab parameter's voucher-type text to a JournalType.
 * GetVoucherAsync builds a VoucherRequest from the parameter's entity and starts a paged load of
 * transaction lines. It also hands SetVoucherHeaderDetails to the line collection as a callback,
 * which later builds the header view model held in _voucher from a transaction line. The header
 * therefore arrives through that callback, not through GetVoucherAsync's return value.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Threading.Tasks;
using System.Threading;
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Resolves Parameter.VoucherType by comparing it with the description text of each
        /// JournalType member in turn; the first exact, case-sensitive match wins.
        /// </summary>
        private JournalType GetEnumBasedOnVoucherType()
        {
            // A null Parameter or a blank or whitespace-only VoucherType skips every comparison
            // and falls through to the default below.
            if (Parameter != null &&
                !string.IsNullOrWhiteSpace(Parameter.VoucherType))
            {
                // Each branch recomputes the member's description and compares it with the stored
                // string. For example, if VoucherType equals the description of JournalType.CP,
                // the chain checks APPR, BC, BP, CIND and CN first and then returns CP. A member
                // missing from this chain can never be returned.
                if (EnumsHelper.GetDescription(JournalType.APPR) == Parameter.VoucherType)
                    return JournalType.APPR;
                else if (EnumsHelper.GetDescription(JournalType.BC) == Parameter.VoucherType)
                    return JournalType.BC;
                else if (EnumsHelper.GetDescription(JournalType.BP) == Parameter.VoucherType)
                    return JournalType.BP;
                else if (EnumsHelper.GetDescription(JournalType.CIND) == Parameter.VoucherType)
                    return JournalType.CIND;
                else if (EnumsHelper.GetDescription(JournalType.CN) == Parameter.VoucherType)
                    return JournalType.CN;
                else if (EnumsHelper.GetDescription(JournalType.CP) == Parameter.VoucherType)
                    return JournalType.CP;
                else if (EnumsHelper.GetDescription(JournalType.CR) == Parameter.VoucherType)
                    return JournalType.CR;
                else if (EnumsHelper.GetDescription(JournalType.CRLN) == Parameter.VoucherType)
                    return JournalType.CRLN;
                else if (EnumsHelper.GetDescription(JournalType.DIST) == Parameter.VoucherType)
                    return JournalType.DIST;
                else if (EnumsHelper.GetDescription(JournalType.DNOF) == Parameter.VoucherType)
                    return JournalType.DNOF;
                else if (EnumsHelper.GetDescription(JournalType.FA) == Parameter.VoucherType)
                    return JournalType.FA;
                else if (EnumsHelper.GetDescription(JournalType.FADISP) == Parameter.VoucherType)
                    return JournalType.FADISP;
                else if (EnumsHelper.GetDescription(JournalType.FAIND) == Parameter.VoucherType)
                    return JournalType.FAIND;
                else if (EnumsHelper.GetDescription(JournalType.FATRF) == Parameter.VoucherType)
                    return JournalType.FATRF;
                else if (EnumsHelper.GetDescription(JournalType.FC) == Parameter.VoucherType)
                    return JournalType.FC;
                else if (EnumsHelper.GetDescription(JournalType.INVIND) == Parameter.VoucherType)
                    return JournalType.INVIND;
                else if (EnumsHelper.GetDescription(JournalType.MP) == Parameter.VoucherType)
                    return JournalType.MP;
                else if (EnumsHelper.GetDescription(JournalType.OPR) == Parameter.VoucherType)
                    return JournalType.OPR;
                else if (EnumsHelper.GetDescription(JournalType.PC) == Parameter.VoucherType)
                    return JournalType.PC;
                else if (EnumsHelper.GetDescription(JournalType.PCLOS) == Parameter.VoucherType)
                    return JournalType.PCLOS;
                else if (EnumsHelper.GetDescription(JournalType.PIND) == Parameter.VoucherType)
                    return JournalType.PIND;
                else if (EnumsHelper.GetDescription(JournalType.POA) == Parameter.VoucherType)
                    return JournalType.POA;
                else if (EnumsHelper.GetDescription(JournalType.POAIND) == Parameter.VoucherType)
                    return JournalType.POAIND;
                else if (EnumsHelper.GetDescription(JournalType.POL) == Parameter.VoucherType)
                    return JournalType.POL;
                else if (EnumsHelper.GetDescription(JournalType.POLIND) == Parameter.VoucherType)
                    return JournalType.POLIND;
                else if (EnumsHelper.GetDescription(JournalType.POTAB) == Parameter.VoucherType)
                    return JournalType.POTAB;
                else if (EnumsHelper.GetDescription(JournalType.PP) == Parameter.VoucherType)
                    return JournalType.PP;
                else if (EnumsHelper.GetDescription(JournalType.PRV) == Parameter.VoucherType)
                    return JournalType.PRV;
                else if (EnumsHelper.GetDescription(JournalType.PV) == Parameter.VoucherType)
                    return JournalType.PV;
                else if (EnumsHelper.GetDescription(JournalType.RA) == Parameter.VoucherType)
                    return JournalType.RA;
                else if (EnumsHelper.GetDescription(JournalType.RECIND) == Parameter.VoucherType)
                    return JournalType.RECIND;
                else if (EnumsHelper.GetDescription(JournalType.RLS) == Parameter.VoucherType)
                    return JournalType.RLS;
                else if (EnumsHelper.GetDescription(JournalType.RP) == Parameter.VoucherType)
                    return JournalType.RP;
                else if (EnumsHelper.GetDescription(JournalType.SAB) == Parameter.VoucherType)
                    return JournalType.SAB;
                else if (EnumsHelper.GetDescription(JournalType.SABIND) == Parameter.VoucherType)
                    return JournalType.SABIND;
                else if (EnumsHelper.GetDescription(JournalType.SAL) == Parameter.VoucherType)
                    return JournalType.SAL;
                else if (EnumsHelper.GetDescription(JournalType.SALIND) == Parameter.VoucherType)
                    return JournalType.SALIND;
                else if (EnumsHelper.GetDescription(JournalType.SC) == Parameter.VoucherType)
                    return JournalType.SC;
                else if (EnumsHelper.GetDescription(JournalType.SEXP) == Parameter.VoucherType)
                    return JournalType.SEXP;
                else if (EnumsHelper.GetDescription(JournalType.SFIX) == Parameter.VoucherType)
                    return JournalType.SFIX;
                else if (EnumsHelper.GetDescription(JournalType.SGAB) == Parameter.VoucherType)
                    return JournalType.SGAB;
                else if (EnumsHelper.GetDescription(JournalType.SGABIND) == Parameter.VoucherType)
                    return JournalType.SGABIND;
                else if (EnumsHelper.GetDescription(JournalType.SGAL) == Parameter.VoucherType)
                    return JournalType.SGAL;
                else if (EnumsHelper.GetDescription(JournalType.SGALIND) == Parameter.VoucherType)
                    return JournalType.SGALIND;
                else if (EnumsHelper.GetDescription(JournalType.SINV) == Parameter.VoucherType)
                    return JournalType.SINV;
                else if (EnumsHelper.GetDescription(JournalType.SP) == Parameter.VoucherType)
                    return JournalType.SP;
                else if (EnumsHelper.GetDescription(JournalType.SRD) == Parameter.VoucherType)
                    return JournalType.SRD;
                else if (EnumsHelper.GetDescription(JournalType.VCDEND) == Parameter.VoucherType)
                    return JournalType.VCDEND;
                else if (EnumsHelper.GetDescription(JournalType.VCDIST) == Parameter.VoucherType)
                    return JournalType.VCDIST;
                else if (EnumsHelper.GetDescription(JournalType.VCEXP) == Parameter.VoucherType)
                    return JournalType.VCEXP;
                else if (EnumsHelper.GetDescription(JournalType.VCIRS) == Parameter.VoucherType)
                    return JournalType.VCIRS;
                else if (EnumsHelper.GetDescription(JournalType.VCODVC) == Parameter.VoucherType)
                    return JournalType.VCODVC;
                else if (EnumsHelper.GetDescription(JournalType.VCOSVC) == Parameter.VoucherType)
                    return JournalType.VCOSVC;
                else if (EnumsHelper.GetDescription(JournalType.VCS) == Parameter.VoucherType)
                    return JournalType.VCS;
                else if (EnumsHelper.GetDescription(JournalType.VCSC) == Parameter.VoucherType)
                    return JournalType.VCSC;
                else if (EnumsHelper.GetDescription(JournalType.VMCONSLDINV) == Parameter.VoucherType)
                    return JournalType.VMCONSLDINV;
                else if (EnumsHelper.GetDescription(JournalType.VMCONSLDPAY) == Parameter.VoucherType)
                    return JournalType.VMCONSLDPAY;
                else if (EnumsHelper.GetDescription(JournalType.VMINVC) == Parameter.VoucherType)
                    return JournalType.VMINVC;
            }
            // Reached when nothing matched, when Parameter is null or when the text is blank. APPR
            // is also the first member tested, so a caller cannot tell an unrecognized value from
            // a genuine APPR.
            return JournalType.APPR;
        }

        /// <summary>
        /// Sets up and starts the transaction-line load for the voucher described by
        /// parameter.Entity. It returns null on every path, including after a caught cancellation;
        /// the header is filled in later by SetVoucherHeaderDetails.
        /// </summary>
        private async Task<GeneralLedgerVoucher> GetVoucherAsync(CancellationToken cancelToken, LedgerViewModel parameter)
        {
            // The company id and voucher number are always part of the request; the other filters
            // are added below depending on the entity.
            var requestParameters = new VoucherRequest()
            {
                AccountingCompanyId = parameter.Entity.AccoutingCompanyDetails.CoyId,
                VoucherNumber = parameter.Entity.VoucherNo,
            };

            // The transaction date is added as a filter only when the tab was opened from the
            // search-for-voucher grid menu; other calling views leave it unset.
            if (parameter.Entity.CallingView == Data.Enumerations.MainGridMenu.SearchForVoucher)
            {
                // Copied as-is from the entity, with no defaulting.
                requestParameters.TransactionDate = parameter.Entity.TransactionDate;
            }

            //get based on pay run
            if (parameter.Entity.VoucherNo.Trim().ToUpper() == "AUTO")
            {
                // The voucher number is trimmed and upper-cased before the comparison, so " auto "
                // also counts as AUTO. Only in that case is the pay-run number sent, so the lookup
                // goes by pay run.
                requestParameters.PayrunNumber = parameter.Entity.PayRunNumber;
                // The AUTO path sends the entry type together with the pay-run number.
                requestParameters.JournalType = parameter.Entity.EntryType;
            }
            else
            {
                // A specific voucher number is looked up by number and entry type alone, with no
                // pay-run number.
                requestParameters.JournalType = parameter.Entity.EntryType;
            }
            // An OperationCanceledException raised while the collection is built or refreshed is
            // swallowed below, and the method still returns null.
            try
            {
                // The chart header id is set on the request before it is handed to the collection,
                // so the load is scoped to the company's chart.
                requestParameters.ChartHeaderId = parameter.Entity.AccoutingCompanyDetails.ChhId;
                // A new collection replaces GLTransactionLines on every call. It receives the
                // request and SetVoucherHeaderDetails as the callback through which the header is
                // built from a loaded line.
                GLTransactionLines = new GeneralLedgerVoucherDetailCollectionViewModel(NavigationContext, requestParameters, SetVoucherHeaderDetails);
                // The handler is attached before Refresh, so it still sees a completion that
                // Refresh raises synchronously.
                GLTransactionLines.OnRefreshComplete += OnPagedListLoaded;
                // Starts the load; results reach the view through the collection and
                // OnPagedListLoaded.
                GLTransactionLines.Refresh();
            }
            catch (OperationCanceledException)
            {

            }

            // Callers must not expect a voucher here.
            return null;
        }

        /// <summary>
        /// Callback given to the line collection. It builds a GeneralLedgerVoucher from one
        /// transaction line plus the current Parameter and wraps it in a new header view model
        /// stored in _voucher.
        /// </summary>
        private void SetVoucherHeaderDetails(GeneralLedgerTransactionLine voucher)
        {
            // If the line, Parameter, its Entity or the company details is null, nothing happens
            // and _voucher keeps whatever it held before.
            if (voucher != null && Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null)
            {
                // A missing status is defaulted to the key of GLVoucherStatus.C and written back
                // onto the line object itself, so the line passed in is changed as well as read.
                voucher.GltStatus = voucher.GltStatus != null ? voucher.GltStatus : EnumsHelper.GetKeyValue(GLVoucherStatus.C);
                // IsOpen is true only when GltOpen has the value 1; null, 0 or any other number
                // such as 2 gives false. Status and VoucherType turn a stored key into an enum
                // item name and then call Enum.Parse, which throws if that name is not a member of
                // the target enum. The journal type key is upper-cased before the lookup. The
                // voucher number comes from the parameter's entity, not from the line.
                var cont = new GeneralLedgerVoucher()
                {
                    AccountingCompanyId = Parameter.Entity.AccoutingCompanyDetails.CoyId,
                    IsOpen = voucher.GltOpen.HasValue ? (voucher.GltOpen.Value == 1 ? true : false) : false,
                    PayrunNumber = voucher.GltPayrunno,
                    Status = (GLVoucherStatus)Enum.Parse(typeof(GLVoucherStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(GLVoucherStatus), voucher.GltStatus)),
                    VoucherNumber = Parameter.Entity.VoucherNo,
                    VoucherType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), voucher.JrnType.ToUpper())),
                };
                // Replaces the previous header view model with a new one each time the callback
                // runs.
                _voucher = new GeneralLedgerVoucherHeaderViewModel(cont, NavigationContext);
                // The chart header id is assigned after construction, from the same company
                // details used for the request.
                _voucher.ChartHeaderId = Parameter.Entity.AccoutingCompanyDetails.ChhId;
            }
        }
    }
}
