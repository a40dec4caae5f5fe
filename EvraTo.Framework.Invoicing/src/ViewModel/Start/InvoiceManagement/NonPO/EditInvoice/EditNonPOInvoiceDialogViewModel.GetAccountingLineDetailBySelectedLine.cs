/*
 * Builds the editable invoice for the selected cash-account line. It fetches that account's header
 * and lines from the finance service, then resolves the accounting company. It turns each returned
 * line into an invoice detail and assembles a header whose supplier reference and text come from
 * the line's company, period, currency and vessel. Finally it wraps the header in an
 * EditInvoiceHeaderViewModel and wires change handlers, the journal-type toggle and the project
 * lookup. The busy indicator is raised only around the service calls, and the header view model is
 * built only after both calls have completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using System.ComponentModel;
using GalaSoft.MvvmLight;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        private async Task GetAccountingLineDetailBySelectedLine(CancellationToken token = default(CancellationToken))
        {
            // Clears any previously loaded header first, so a line without an AccountHeaderId
            // leaves the dialog with no header at all.
            InvoiceHeader = null;
            if (!string.IsNullOrWhiteSpace(_selecetdVcaLine.AccountHeaderId))
            {
                GetCashAccDetForInvResponse response = null;
                // Paired with RemoveIsBusy in the finally block, so the busy state is released on
                // success, on the early return, on cancellation and on any exception that
                // propagates.
                this.AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSFinanceAPI.GetCashAccountDetailsForInvoice(_selecetdVcaLine.AccountHeaderId, token);

                    // A missing response, missing header details or empty CoyId ends the method
                    // here; the finally block still runs.
                    if (response != null && response.HeaderDetails != null && !string.IsNullOrEmpty(response.HeaderDetails.CoyId))
                    {
                        // The company id is stored before the call because
                        // GetAccountingCompnayDetailByCoyId takes no argument; the header built
                        // below reads _accountingCompanyDetails.
                        _accountingCompanyId = response.HeaderDetails.CoyId;
                        await GetAccountingCompnayDetailByCoyId();

                    }
                    else { return; }

                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // If the first service call was cancelled, the swallowed
                // OperationCanceledException leaves response null, and the method stops without
                // building anything.
                if (response == null)
                {
                    return;
                }

                //Invoice Detail Creation
                var invoiceDetails = new List<InvoiceDetailEntityDetail>();
                if (response != null && response.LineDetails != null && response.LineDetails.Any())
                {
                    for (int i = 0; i < response.LineDetails.Count; i++)
                    {
                        // Line numbers are 1-based, so three returned lines get IndRecNo 1, 2 and
                        // 3. The account code is editable only for split transactions, and a null
                        // flag counts as false. The line text gets the cash-account invoice year
                        // appended after a space.
                        invoiceDetails.Add(new InvoiceDetailEntityDetail
                        {
                            AccId = response.LineDetails[i].AccountNumber,
                            CoyId = response.HeaderDetails.CoyId,
                            CurId = _selecetdVcaLine.CurrencyDescription,
                            IndAmountCurr = response.LineDetails[i].Amount,
                            IndText1 = response.LineDetails[i].Text + " " + _cashAccountInvoiceYear,
                            IndRecNo = i + 1,
                            IsAccountCodeEditable = response.LineDetails[i].IsSplitTransaction.GetValueOrDefault()
                        });
                    }
                }

                //Invoice Header Creation
                var _CompaniesList = new List<CompanyPaymentEntityDetail>();
                // A single payment entry carries the supplier's payment terms as credit days; it
                // is attached to the header's Company below.
                _CompaniesList.Add(new CompanyPaymentEntityDetail()
                {
                    CopCreditDays = response.HeaderDetails.PaymentTerms,
                    CmpId = response.HeaderDetails.SupplierId

                });

                DateTime? _invoicePeriod = default(DateTime?);
                // A Period that is null or fails DateTime.TryParse leaves _invoicePeriod null, and
                // the month and year parts of the supplier reference become empty.
                if (_selecetdVcaLine.Period != null)
                {
                    DateTime _periodResult;
                    if (DateTime.TryParse(_selecetdVcaLine.Period, out _periodResult))
                    {
                        _invoicePeriod = _periodResult;
                    }
                }

                // InhSupInv puts the arguments in the order CoyId-SupRef-MM/yyyy-Currency: company
                // C1, reference R, currency USD and an unparsable period give "C1-R-/-USD".
                // InhTotalCurr is the sum of the line amounts, so lines of 100 and 50 give 150,
                // and an empty line list gives 0.
                var invoiceHeader = new InvoiceHeaderEntityDetail()
                {
                    CoyId = response.HeaderDetails.CoyId,
                    AstId = EnumsHelper.GetKeyValue(AccountsSourceType.Manual),
                    Company = new AccountCompanyDetail()
                    {
                        CmpName = response.HeaderDetails.SupplierName,
                        CmpId = response.HeaderDetails.SupplierId
                    },
                    InhDateSupInv = response.HeaderDetails.PeriodEndDate,
                    InhDateSupPay = response.HeaderDetails.PeriodEndDate,
                    InhSupInv = string.Format("{0}-{4}-{1}/{2}-{3}", response != null && response.HeaderDetails != null ? response.HeaderDetails.CoyId : "",
                            _invoicePeriod.HasValue ? _invoicePeriod.Value.ToString("MM") : "",
                            _invoicePeriod.HasValue ? _invoicePeriod.Value.ToString("yyyy") : "",
                            _selecetdVcaLine != null ? _selecetdVcaLine.CurrencyDescription : "",
                            _cashAccountSupRef
                        ),
                    InhText = string.Format("{0} {1} {2}", _selecetdVcaLine.VesselName, _selecetdVcaLine.Period, _selecetdVcaLine.CurrencyDescription),
                    InhJournalType = EnumsHelper.GetKeyValue(JournalType.PurchaseInvoice),
                    Acccompany = _accountingCompanyDetails,
                    CurId = _selecetdVcaLine.CurrencyDescription,
                    InhTotalCurr = invoiceDetails.Sum(x => x.IndAmountCurr),
                    CmpId = response.HeaderDetails.SupplierId
                };
                invoiceHeader.InvoiceDetails.AddRange(invoiceDetails);

                invoiceHeader.Company.CompanyPayments.AddRange(_CompaniesList);
                if (invoiceHeader != null)
                {
                    // The company type follows IsForEntityAccountingCompany, and the remaining
                    // flags pass the dialog's current copy-to-credit-note, currency-restriction
                    // and multi-invoice settings into the header view model.
                    InvoiceHeader = new EditInvoiceHeaderViewModel(invoiceHeader,
                                                                   NavigationContext,
                                                                   false,
                                                                   RaiseCommandChanges,
                                                                   IsForEntityAccountingCompany ? AccountingCompanyType.EntityAccounting : AccountingCompanyType.AccountingCompany,
                                                                   _isCopyToCreditNote,
                                                                   _eGroupINVCurrRestriction,
                                                                   AwaitingApprovalInvoiceTypeEnum.SumupTotalDetails,
                                                                   true,
                                                                   _isMultiInvoiceNonPo);
                    // Records how many detail lines the header started with.
                    _originalRecordsCount = InvoiceHeader.InvoiceDetails.Count;
                    // Positive payment terms win; zero or negative terms fall back to the header's
                    // DefaultCreditDays.
                    InvoiceHeader.CreditDays = response.HeaderDetails.PaymentTerms > 0 ? response.HeaderDetails.PaymentTerms : InvoiceHeader.DefaultCreditDays;
                }

                if (InvoiceHeader != null)
                {
                    if (InvoiceHeader.InhJournalType != null)
                    {
                        // Applies the header's journal type, falling back to purchase invoice when
                        // it is null.
                        InvoiceTypeToggled(InvoiceHeader.InhJournalType);
                    }
                    else
                    {
                        InvoiceTypeToggled(EnumsHelper.GetKeyValue(JournalType.PurchaseInvoice));
                    }

                    RaiseInvoiceCommandChanges();
                    // Only the detail lines present at this point are subscribed, so that their
                    // changes re-run the header's validation and command state.
                    InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;

                    //Re-Bind Validations from Child
                    InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged += InvoiceHeader_PropertyChanged);
                }



                //Get Project LookupSearch if Account Line has Project Code
                if (InvoiceHeader.Entity.InvoiceHDRExtraInfos.Any())
                {
                    // Only the first extra-info record is used to seed the project code.
                    var invoiceheaderextrainfo = InvoiceHeader.Entity.InvoiceHDRExtraInfos
                                                                        .Select(o => o)
                                                                        .FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(invoiceheaderextrainfo.PrjId))
                    {
                        // A ProjectCode is built only when the record has a project id; the change
                        // notification below fires either way so the view rebinds.
                        _projectCode = new ProjectLookupSearchResponseViewModel(new ProjectLookupSearchResponse { ProjectId = invoiceheaderextrainfo.PrjId, Description = invoiceheaderextrainfo.ProjectDescription }, NavigationContext);
                    }
                    //Rebinding
                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }
        #endregion Private Methods
    }
}
