/*
 * Drives a dialog that reverses a consolidated vessel sales invoice in one of two ways: it posts a
 * full credit note directly, or it hands a partial reversal to the invoice editor. Refresh reads
 * the invoice identity, company preview and header currency from a parameter dictionary. It then
 * loads header and detail attribute definitions and active reason categories in parallel and
 * installs validation rules. The command is enabled once the dialog is dirty. For a full credit,
 * the command fetches the original invoice, turns it into a new credit-note invoice, re-prices
 * each line at the rates effective on the chosen date, copies it into a request with negated
 * amounts and saves it. The credit note being built (_invoiceDetails) and the per-line flag
 * (_isTaxLine) are shared fields, so the per-line steps depend on the order in which
 * SetAmountsOnInvoiceDate calls them.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels
{
    /// <summary>
    /// Holds the dialog inputs and runs both reversal paths. Every later step reads the fields that
    /// Refresh sets (invoice id, company preview, currencies, attribute definitions), so those must
    /// be in place before the command runs.
    /// </summary>
    public class VesConsReverseAndCreditNoteDialogViewModel : BaseNavigationViewModel
    {
        #region local Variables

        /// <summary>
        /// Id of the invoice being reversed, taken from the "SelectedInvoiceId" parameter. The
        /// full-credit path uses it to fetch the original, and the partial path passes it as
        /// InvoiceHeaderId.
        /// </summary>
        private string _selectedInvoiceId;
        /// <summary>
        /// Attribute definitions for the "VesInvHeader" table, loaded during Refresh and given to
        /// each AttributeManager that reads or changes header flags in GetInvoiceDetails.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> _attributeDefinitionsForInvoiceHeader;
        /// <summary>
        /// Definitions for the "INVDETAIL" table, used in SetAmountsOnInvoiceDate to test each
        /// detail line for the Taxline flag.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> _attributeDefinitionsForInvoiceDetail;
        /// <summary>
        /// Company preview supplied by the caller. It provides the local and base currencies, the
        /// sales ledger cut-off date checked before a full credit, and the company, chart, vessel
        /// and currency values handed to the editor for a partial reversal.
        /// </summary>
        AccountingCompanyPreviewWrapperViewModel _salesInvoiceCompanyPreview;

        private string _selectedInvoiceNo;
        private string _selectedVoucherNo;
        private string _selectedCustomer;
        /// <summary>
        /// Set only from the "IsPartialReverse" parameter; when it is true, Refresh switches
        /// IsFullCredit off.
        /// </summary>
        private bool _isPartialReverse;
        /// <summary>
        /// Chooses the path in CreateReverseAndCreditNote: true posts a full credit note here,
        /// false opens the invoice editor for a partial reversal.
        /// </summary>
        private bool _isFullCredit;
        private string _reverseReason;

        private InvoiceReasonCategoryResponseViewModel _selectedReasonCategory;
        private List<InvoiceReasonCategoryResponseViewModel> _reasonCategoryList;

        private DateTime? _invoiceDate;

        /// <summary>
        /// Currency of the invoice header, from the "HeaderCurrency" parameter. It joins the rate
        /// query and is the target currency of LineItemHcur, which the recalculated tax is based
        /// on.
        /// </summary>
        private string _headerCurrency;
        /// <summary>
        /// Base and local currencies are read from the company detail in Refresh; when null or
        /// empty they are not added to the rate query.
        /// </summary>
        private string _baseCurrency;
        private string _localCurrency;

        /// <summary>
        /// Per-line flag shared by SetAmountsOnInvoiceDate, UpdateTaxLine and CalculateAmounts. It
        /// is reassigned for each line just before those two calls, so it only describes the line
        /// currently being processed.
        /// </summary>
        private bool _isTaxLine;

        /// <summary>
        /// Tax codes and rates for the invoice's country, reloaded by BindTaxCode before any line
        /// is re-priced.
        /// </summary>
        private SpecialisedObservableCollection<TaxCodeAndRateViewModel> _taxCodeList;

        /// <summary>
        /// The credit-note invoice built by GetInvoiceDetails. SetAmountsOnInvoiceDate and
        /// UpdateTaxLine read this field rather than a parameter, so it must be assigned before
        /// they run.
        /// </summary>
        private ConsolidatedVessInvoiceHeaderResponseViewModel _invoiceDetails;
        #endregion

        #region Properties

        public string SelectedInvoiceNo
        {
            get { return _selectedInvoiceNo; }
            set { Set(() => SelectedInvoiceNo, ref _selectedInvoiceNo, value); }
        }

        public string SelectedVoucherNo
        {
            get { return _selectedVoucherNo; }
            set { Set(() => SelectedVoucherNo, ref _selectedVoucherNo, value); }
        }

        public string SelectedCustomer
        {
            get { return _selectedCustomer; }
            set { Set(() => SelectedCustomer, ref _selectedCustomer, value); }
        }

        public bool IsPartialReverse
        {
            get { return _isPartialReverse; }
            set { Set(() => IsPartialReverse, ref _isPartialReverse, value); }
        }

        /// <summary>
        /// Changing the path marks the dialog dirty and re-evaluates the command, so toggling it
        /// alone can enable the button.
        /// </summary>
        public bool IsFullCredit
        {
            get { return _isFullCredit; }
            set
            {
                if (Set(() => IsFullCredit, ref _isFullCredit, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Like the other editable inputs, a real change marks the dialog dirty and refreshes the
        /// command. Set returns false when the value is unchanged, so assigning the same text again
        /// does neither.
        /// </summary>
        public string ReverseReason
        {
            get { return _reverseReason; }
            set
            {
                if (Set(() => ReverseReason, ref _reverseReason, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public InvoiceReasonCategoryResponseViewModel SelectedReasonCategory
        {
            get { return _selectedReasonCategory; }
            set
            {
                if (Set(() => SelectedReasonCategory, ref _selectedReasonCategory, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public List<InvoiceReasonCategoryResponseViewModel> ReasonCategoryList
        {
            get { return _reasonCategoryList; }
            set { Set(() => ReasonCategoryList, ref _reasonCategoryList, value); }
        }

        /// <summary>
        /// Date the credit note is posted on. Rates are looked up for it and it is written to the
        /// request; for a full credit it must not be earlier than the company's sales ledger
        /// cut-off date.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return _invoiceDate; }
            set
            {
                if (Set(() => InvoiceDate, ref _invoiceDate, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public SpecialisedObservableCollection<TaxCodeAndRateViewModel> TaxCodeList
        {
            get { return _taxCodeList; }
            set { Set(() => TaxCodeList, ref _taxCodeList, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The base class receives the dialog title, description and icon. Full credit is set
        /// through the field rather than the property, so the dialog does not start dirty.
        /// </summary>
        public VesConsReverseAndCreditNoteDialogViewModel()
        : base("Reverse And Create Credit Note", "Reverse and create credit note", new ResourceIcon("SalesInvoicingGeometry"))
        {
            _isFullCredit = true;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Copies each known key that is present, so an absent key leaves the previous value, and
        /// the casts expect the caller to have stored the matching types. After reading the company
        /// currencies, it loads both attribute tables and the reason categories under one token.
        /// Validation rules are added only after all three finish; a cancellation skips the rules
        /// and is otherwise silent. base.Refresh runs in every case, including a null parameter.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;

                if (inputParameter != null)
                {
                    if (inputParameter.ContainsKey("SelectedInvoiceId"))
                    {
                        _selectedInvoiceId = (string)inputParameter["SelectedInvoiceId"];
                    }

                    if (inputParameter.ContainsKey("SelectedInvoiceNo"))
                    {
                        SelectedInvoiceNo = (string)inputParameter["SelectedInvoiceNo"];
                    }

                    if (inputParameter.ContainsKey("SelectedVoucherNo"))
                    {
                        SelectedVoucherNo = (string)inputParameter["SelectedVoucherNo"];
                    }

                    if (inputParameter.ContainsKey("SelectedCustomerName"))
                    {
                        SelectedCustomer = (string)inputParameter["SelectedCustomerName"];
                    }

                    if (inputParameter.ContainsKey("IsPartialReverse"))
                    {
                        IsPartialReverse = (bool)inputParameter["IsPartialReverse"];
                    }

                    if (inputParameter.ContainsKey("AccountingCompanyPreview"))
                    {
                        _salesInvoiceCompanyPreview = (AccountingCompanyPreviewWrapperViewModel)inputParameter["AccountingCompanyPreview"];
                    }

                    if (inputParameter.ContainsKey("InvoiceDate"))
                    {
                        InvoiceDate = (DateTime?)inputParameter["InvoiceDate"];
                    }

                    if (inputParameter.ContainsKey("HeaderCurrency"))
                    {
                        _headerCurrency = (string)inputParameter["HeaderCurrency"];
                    }

                    // A partial-reverse request moves the path off full credit. Going through the
                    // setter also calls AddIsDirty and RaiseCommandChanges.
                    if (IsPartialReverse)
                    {
                        IsFullCredit = !IsPartialReverse;
                    }
                }

                // Without a preview or its company detail, the local and base currencies keep
                // their earlier values, which are null on the first refresh.
                if (_salesInvoiceCompanyPreview != null && _salesInvoiceCompanyPreview.AccountingCompanyDetail != null)
                {
                    _localCurrency = _salesInvoiceCompanyPreview.AccountingCompanyDetail.LocalCurrency;
                    _baseCurrency = _salesInvoiceCompanyPreview.AccountingCompanyDetail.BaseCurrency;
                }

                CancellationToken token = CreateCurrentCancelationToken();

                AddIsBusy();

                try
                {
                    // The three loads are independent of each other. GetInvoiceDetails and
                    // SetAmountsOnInvoiceDate both read the attribute definitions, so these loads
                    // must have completed before the command does useful work.
                    await Task.WhenAll(GetAttributeValue(token), GetCategory(token), GetDetailsAttributeValue(token));
                    AddValidationRules();
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Keeps only active categories, each wrapped for binding. A null service result clears the
        /// list instead of leaving an older one.
        /// </summary>
        private async Task GetCategory(CancellationToken cancelToken)
        {
            var result = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceReasonCategory(cancelToken);

            if (result != null)
            {
                ReasonCategoryList = new List<InvoiceReasonCategoryResponseViewModel>(result.Where(x => x.IsActive).Select(category => new InvoiceReasonCategoryResponseViewModel(category, NavigationContext)).ToArray());
            }
            else
            {
                ReasonCategoryList = null;
            }
        }

        /// <summary>
        /// Both attribute loaders assign the result straight to their field; a cancellation
        /// propagates to Refresh, which swallows it.
        /// </summary>
        private async Task GetAttributeValue(CancellationToken cancelToken)
        {
            _attributeDefinitionsForInvoiceHeader = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("VesInvHeader", cancelToken);
        }

        private async Task GetDetailsAttributeValue(CancellationToken cancelToken)
        {
            _attributeDefinitionsForInvoiceDetail = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVDETAIL", cancelToken);
        }

        private RelayCommand _reverseAndCreditNote;
        /// <summary>
        /// Created on first access; until then RaiseCommandChanges has nothing to notify.
        /// </summary>
        public RelayCommand ReverseAndCreditNote
        {
            get
            {
                return _reverseAndCreditNote ?? (_reverseAndCreditNote = new RelayCommand(CreateReverseAndCreditNote,
                    CanCreateReverseAndCreditNote));
            }
        }

        /// <summary>
        /// Enabled only when a navigation context exists and is dirty. The reason, category, date
        /// and path setters call AddIsDirty, so the button stays disabled until one of them
        /// actually changes.
        /// </summary>
        private bool CanCreateReverseAndCreditNote()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Runs only when Validate passes. A full credit is refused when InvoiceDate is before the
        /// sales ledger cut-off. Otherwise it fetches the original and turns it into a credit note,
        /// re-prices its lines at the new date, builds a request with negated amounts and saves it,
        /// then clears the dirty state, notifies listeners and closes. A partial reversal closes
        /// this dialog and opens the invoice editor in reverse mode, leaving pricing to the editor.
        /// </summary>
        private async void CreateReverseAndCreditNote()
        {
            if (Validate())
            {
                // With a null InvoiceDate the lifted comparison is false, so this check passes;
                // the InvoiceDate validation rule is what covers the missing case.
                if (IsFullCredit && InvoiceDate < _salesInvoiceCompanyPreview.AccountingCompanyDetail.SalesLedgerCutOffDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice date is not in open period.");
                }
                else
                {
                    if (IsFullCredit)
                    {
                        //Getting invoice details for invoice which we want reversal.
                        _invoiceDetails = await GetInvoiceDetails(_selectedInvoiceId);

                        // A cancelled or empty fetch ends the command with no message, and the
                        // dialog stays open and dirty.
                        if (_invoiceDetails == null)
                        {
                            return;
                        }

                        ConsolidatedVessInvoiceHeaderRequest request = new ConsolidatedVessInvoiceHeaderRequest();

                        // Must run after _invoiceDetails is assigned and before the request is
                        // built. It re-prices the lines in place, and
                        // SetReverseAndCreditNoteRequest copies those re-priced values.
                        await SetAmountsOnInvoiceDate();

                        // Copies the rebuilt invoice into the request and negates its amounts.
                        SetReverseAndCreditNoteRequest(request, _invoiceDetails);

                        CancellationToken token = CreateCurrentCancelationToken();

                        ConsolidatedPostingResult saveResult = null;

                        AddIsBusy();

                        try
                        {
                            saveResult = await VMService.DataService.SSFinanceAPI.SaveConsolidatedVesselSalesInvoice(request, token);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        //success or failure
                        if (saveResult == null)
                        {
                            // A null result, including one left after a cancelled save, is
                            // reported as a failure.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice reversed failed.");
                        }
                        else if (saveResult != null && !string.IsNullOrWhiteSpace(saveResult.InvoiceHeaderId))
                        {
                            // Success is reported only when a header id comes back. A result with
                            // a blank id shows no message, yet the dialog is still cleared and
                            // closed below.
                            VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0}{1}{2}", "Invoice reversed successfully with Credit Invoice Id '", saveResult.InvoiceHeaderId, "'."));
                        }

                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();
                        }

                        // Sends a null payload under the
                        // "CreateVesselSalesInvoiceConsolidatedViewModel" token, so only
                        // recipients registered for that token receive it.
                        Messenger.Default.Send(
                            (CreateVesselSalesInvoiceConsolidatedViewModel)null,
                            "CreateVesselSalesInvoiceConsolidatedViewModel");

                        Close();
                    }
                    else
                    {
                        // This dialog closes first, then the editor receives the company, invoice,
                        // reason and currencies, with IsReverseInvoice true and IsEdit and
                        // IsCopyInvoice false. ReasonId is read without a null check, so a
                        // category must already be selected; the category validation rule reports
                        // a missing one.
                        CloseAfterSave();

                        Dictionary<string, object> parameter = new Dictionary<string, object>
                        {
                            { "SupplierCoyID", _salesInvoiceCompanyPreview.AccountingCompanyId },
                            { "SupplierChartID", _salesInvoiceCompanyPreview.ChartHeaderId },
                            { "SupplierVesselName", _salesInvoiceCompanyPreview.VesselName },
                            { "BaseCurrency", _salesInvoiceCompanyPreview.BaseCurrency },
                            { "IsEdit", false },
                            { "InvoiceHeaderId", _selectedInvoiceId},
                            { "IsCopyInvoice", false },
                            { "IsReverseInvoice",  true },
                            { "LocalCurrency", _salesInvoiceCompanyPreview.AccountingCompanyDetail != null ? _salesInvoiceCompanyPreview.AccountingCompanyDetail.LocalCurrency : null },
                            { "ReverseReason", ReverseReason },
                            { "ReasonId", this.SelectedReasonCategory.ReasonCategoryId }
                        };

                        VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesInvoiceConsolidatedView(parameter);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the fetch is cancelled or yields nothing. Otherwise it builds a new
        /// invoice view model from the original: identity fields are cleared, the note gets a
        /// reversal prefix, the new invoice links back to the original, it carries the dialog's
        /// reason and category, and its header flags mark it as a credit note.
        /// </summary>
        private async Task<ConsolidatedVessInvoiceHeaderResponseViewModel> GetInvoiceDetails(string invoiceId)
        {
            ConsolidatedVessInvoiceHeaderResponse invoiceResult = null;

            AddIsBusy();

            try
            {
                // A cancelled fetch leaves invoiceResult null, and then no invoice is returned.
                invoiceResult = await VMService.DataService.SSFinanceAPI.GetConsolidatedVesselSalesInvoiceById(invoiceId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (invoiceResult == null)
            {
                return null;
            }

            AttributeManager<TemporaryInvoiceHeaderAttribute> attributeManagerParentInvoice =
                new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeDefinitionsForInvoiceHeader,
                    invoiceResult.Attribute);

            // originalInvoiceAttribute is the original's attribute value with ReverseInvoice
            // added; the new invoice stores it below as ReversedInvoiceAttribute.
            attributeManagerParentInvoice.AddAttribute(TemporaryInvoiceHeaderAttribute.ReverseInvoice);

            int originalInvoiceAttribute = (int)attributeManagerParentInvoice.CurrentAttributeValue;

            //Building new invoice based on created in Invoice
            ConsolidatedVessInvoiceHeaderResponseViewModel newInvoice = new ConsolidatedVessInvoiceHeaderResponseViewModel(invoiceResult, NavigationContext);

            // Id, voucher and issue date are cleared so that none of the original's identity or
            // issue date carries over to the credit note.
            newInvoice.InvId = null;
            newInvoice.Voucher = null;
            newInvoice.IssueDate = null;
            // For invoice number INV1 with note "abc", the note becomes "CREDIT NOTE REVERSING
            // INVOICE INV1", then a dashed separator line, then "abc". It is built before
            // InvoiceNumber is cleared below, so that order must be kept.
            string invoiceNote = "CREDIT NOTE REVERSING INVOICE " + (newInvoice.InvoiceNumber ?? string.Empty) + "\n --------------------------- \n" +
                                (newInvoice.NoteDescription ?? string.Empty);

            if(invoiceNote != null)
            {
                // Cut to the first 2000 characters, so a long original note loses its end rather
                // than the reversal prefix.
                newInvoice.NoteDescription = invoiceNote.Length > 2000 ? invoiceNote.Substring(0, 2000) : invoiceNote;
            }

            newInvoice.InvoiceNumber = null;
            // Links the credit note back to the original through its id and the attribute value
            // computed above.
            newInvoice.ReversedInvoiceId = invoiceId;
            newInvoice.ReversedInvoiceAttribute = originalInvoiceAttribute;
            //Clear the invoice reference ids
            newInvoice.Entity.ConsolidatedVessInvoiceDetailTemporaries.ForEach(x => x.InvId = null);
            // Together with the InvId clearing above, this leaves no detail line pointing at the
            // original invoice or its detail rows.
            newInvoice.Entity.ConsolidatedVessInvoiceDetailTemporaries.ForEach(x => x.IndId = null);
            // Reason text and category come from the dialog; with no category selected, the
            // category id stays null.
            newInvoice.InvoiceCreditNoteReason = ReverseReason;
            newInvoice.InvoiceCreditNoteReasonCategoryId = this.SelectedReasonCategory != null ? this.SelectedReasonCategory.ReasonCategoryId:null;

            AttributeManager<TemporaryInvoiceHeaderAttribute> attributeManager =
                new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeDefinitionsForInvoiceHeader,
                    newInvoice.Attribute);

            // Drops the original's allocation and lock flags and marks the new invoice as receipt
            // done, credit note and reverse invoice; the combined value replaces
            // newInvoice.Attribute.
            attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.AllocationDone);
            attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.Locked);
            attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.ReceiptDone);
            attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.CreditNote);
            attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.ReverseInvoice);
            newInvoice.Attribute = (int)attributeManager.CurrentAttributeValue;

            return newInvoice;
        }

        /// <summary>
        /// Does nothing when either argument or the entity is null. Otherwise it copies the header
        /// fields from the entity, turning blank strings into null. It takes InvoiceDate from the
        /// dialog with its Kind set to Unspecified, which needs InvoiceDate to have a value, and it
        /// negates Total.
        /// </summary>
        private void SetReverseAndCreditNoteRequest(ConsolidatedVessInvoiceHeaderRequest request, ConsolidatedVessInvoiceHeaderResponseViewModel invoiceDetails)
        {
            if (request != null && invoiceDetails != null && invoiceDetails.Entity != null)
            {
                request.InvoiceDetailLinesIndIdToDelete = invoiceDetails.Entity.InvoiceDetailLinesIndIdToDelete;
                request.Attribute = invoiceDetails.Entity.Attribute;
                request.BankDetailId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.BankDetailId) ? invoiceDetails.Entity.BankDetailId : null;
                request.CountryId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.CountryId) ? invoiceDetails.Entity.CountryId : null;
                request.CurrencyId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.CurrencyId) ? invoiceDetails.Entity.CurrencyId : null;
                request.DefaultTaxCode = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.DefaultTaxCode) ? invoiceDetails.Entity.DefaultTaxCode : null;
                request.DepartmentId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.DepartmentId) ? invoiceDetails.Entity.DepartmentId : null;
                request.DestinationCompanyId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.DestinationCompanyId) ? invoiceDetails.Entity.DestinationCompanyId : null;
                request.DestinationCoyId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.DestinationCoyId) ? invoiceDetails.Entity.DestinationCoyId : null;
                request.IndId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.IndId) ? invoiceDetails.Entity.IndId : null;
                request.InvId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.InvId) ? invoiceDetails.Entity.InvId : null;
                request.InvoiceAddressPreamble = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.InvoiceAddressPreamble) ? invoiceDetails.Entity.InvoiceAddressPreamble : null;
                request.InvoiceCustomerRefNumber = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.InvoiceCustomerRefNumber) ? invoiceDetails.Entity.InvoiceCustomerRefNumber : null;
                request.InvoiceDate = DateTime.SpecifyKind(InvoiceDate.Value, DateTimeKind.Unspecified);
                request.NoteDescription = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.NoteDescription) ? invoiceDetails.Entity.NoteDescription : null;
                request.PaymentTerm = invoiceDetails.Entity.PaymentTerm;
                request.SourceCompanyId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.SourceCompanyId) ? invoiceDetails.Entity.SourceCompanyId : null;
                request.SourceCoyId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.SourceCoyId) ? invoiceDetails.Entity.SourceCoyId : null;
                request.TaxPointDate = invoiceDetails.Entity.TaxPointDate;
                // Negating the total makes the credit note mirror the original, e.g. 250.00
                // becomes -250.00.
                request.Total = -invoiceDetails.Entity.Total;
                request.ReversedInvoiceId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.ReversedInvoiceId) ? invoiceDetails.Entity.ReversedInvoiceId : null;
                request.ReversedInvoiceAttribute = invoiceDetails.Entity.ReversedInvoiceAttribute;
                request.InvoiceCreditNoteReason = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.InvoiceCreditNoteReason) ? invoiceDetails.Entity.InvoiceCreditNoteReason : null;
                request.InvoiceCreditNoteReasonCategoryId = !String.IsNullOrWhiteSpace(invoiceDetails.Entity.InvoiceCreditNoteReasonCategoryId) ? invoiceDetails.Entity.InvoiceCreditNoteReasonCategoryId : null;
                // Starts with an empty line list; lines are added only when the entity has any.
                request.ConsolidatedVessInvoiceDetailTemporaries = new List<ConsolidatedVessInvoiceDetailRequest>();

                if (invoiceDetails.Entity.ConsolidatedVessInvoiceDetailTemporaries != null && invoiceDetails.Entity.ConsolidatedVessInvoiceDetailTemporaries.Any())
                {
                    foreach (ConsolidatedVessInvoiceDetailResponse detail in invoiceDetails.Entity.ConsolidatedVessInvoiceDetailTemporaries)
                    {
                        // Every amount on the line is negated (base, EUR, header currency, local,
                        // USD, total, rate and tax), while quantity, discounts and MultipliedBy
                        // keep their sign. Example: quantity 2 at rate 50.00 with total 100.00
                        // becomes quantity 2, rate -50.00, total -100.00.
                        ConsolidatedVessInvoiceDetailRequest consInvDetailRequest = new ConsolidatedVessInvoiceDetailRequest
                        {
                            AccountId = !String.IsNullOrWhiteSpace(detail.AccountId) ? detail.AccountId : null,
                            Attribute = detail.Attribute,
                            CurrencyId = !String.IsNullOrWhiteSpace(detail.CurrencyId) ? detail.CurrencyId : null,
                            DiscountAmount = detail.DiscountAmount,
                            DiscountPercentage = detail.DiscountPercentage,
                            IndId = !String.IsNullOrWhiteSpace(detail.IndId) ? detail.IndId : null,
                            InvId = !String.IsNullOrWhiteSpace(detail.InvId) ? detail.InvId : null,
                            Invline = detail.Invline,
                            LineItemBase = -detail.LineItemBase,
                            LineItemDate = detail.LineItemDate,
                            LineItemDesc = !String.IsNullOrWhiteSpace(detail.LineItemDesc) ? detail.LineItemDesc : null,
                            LineItemEur = -detail.LineItemEur,
                            LineItemHcur = -detail.LineItemHcur,
                            LineItemLocal = -detail.LineItemLocal,
                            LineItemQty = detail.LineItemQty,
                            LineItemRate = -detail.LineItemRate,
                            LineItemRef = !String.IsNullOrWhiteSpace(detail.LineItemRef) ? detail.LineItemRef : null,
                            LineItemTotal = -detail.LineItemTotal,
                            LineItemUom = !String.IsNullOrWhiteSpace(detail.LineItemUom) ? detail.LineItemUom : null,
                            LineItemUsd = -detail.LineItemUsd,
                            MultipliedBy = detail.MultipliedBy,
                            TaxAmount = -detail.TaxAmount,
                            TaxCode = !String.IsNullOrWhiteSpace(detail.TaxCode) ? detail.TaxCode : null,
                            IndCoyId = !String.IsNullOrWhiteSpace(detail.IndCoyId) ? detail.IndCoyId : null
                        };

                        request.ConsolidatedVessInvoiceDetailTemporaries.Add(consInvDetailRequest);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Reason text and category are always required. A date is required only for a full credit,
        /// so a partial reversal can proceed without one.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => ReverseReason), () =>
            {
                if (string.IsNullOrWhiteSpace(ReverseReason))
                {
                    return "Reason is missing.";
                }

                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedReasonCategory), () =>
            {
                if (SelectedReasonCategory == null)
                {
                    return "Category is missing.";
                }

                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => InvoiceDate), () =>
            {
                if (InvoiceDate == null && IsFullCredit == true)
                {
                    return "Invoice date is missing.";
                }
                return null;
            });
        }
        /// <summary>
        /// Checks the lazily created command so notification does not force it into existence; the
        /// base class then raises its own command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_reverseAndCreditNote != null)
            {
                _reverseAndCreditNote.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Re-prices the credit note's lines at the rates effective on InvoiceDate, and does
        /// nothing without a date or without lines. Tax codes for the invoice's country are
        /// reloaded before any line is processed. Lines are changed only when at least one rate
        /// comes back.
        /// </summary>
        private async Task SetAmountsOnInvoiceDate()
        {
            if (InvoiceDate != null && (_invoiceDetails != null && _invoiceDetails.Entity != null
                && _invoiceDetails.Entity.ConsolidatedVessInvoiceDetailTemporaries != null && _invoiceDetails.Entity.ConsolidatedVessInvoiceDetailTemporaries.Any()))
            {
                List<CurrencyHistoryDetail> currencyHistories = await GetCurrencyRate(_invoiceDetails);

                await BindTaxCode(_invoiceDetails.CountryId);

                if (currencyHistories != null && currencyHistories.Any())
                {
                    // Sorting on !HasValue puts lines that have a TaxAmount (false) ahead of lines
                    // without one (true), and OrderBy keeps the original order within each group.
                    // Later tax lines therefore sum TaxAmount values that CalculateAmounts has
                    // already recomputed for earlier lines.
                    foreach (var lineDetails in _invoiceDetails.Entity.ConsolidatedVessInvoiceDetailTemporaries.OrderBy(x => !x.TaxAmount.HasValue).ToList())
                    {
                        // Sets the shared flag before both calls. UpdateTaxLine runs first so a
                        // tax line's rate and total are rebuilt before CalculateAmounts converts
                        // that total into the other currencies.
                        _isTaxLine = new AttributeManager<TemporaryInvoiceDetailAttribute>(_attributeDefinitionsForInvoiceDetail, lineDetails.Attribute).AttributeExists(TemporaryInvoiceDetailAttribute.Taxline);
                        UpdateTaxLine(lineDetails);
                        CalculateAmounts(currencyHistories.ToList(), lineDetails);
                    }
                }
            }
        }

        /// <summary>
        /// Requests rates for USD, EUR, every line currency, and the header, base and local
        /// currencies when they are set, with duplicates removed. Rates are those effective on
        /// InvoiceDate, or at the current time when no date is set. Returns null on cancellation;
        /// the callers treat null and an empty list alike.
        /// </summary>
        public async Task<List<CurrencyHistoryDetail>> GetCurrencyRate(ConsolidatedVessInvoiceHeaderResponseViewModel invoiceDetail)
        {
            List<string> currencyIds = new List<string>();
            currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.USDCurrency));
            currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.EURCurrency));
            currencyIds.AddRange(invoiceDetail.Entity.ConsolidatedVessInvoiceDetailTemporaries.Select(i => i.CurrencyId).Distinct().ToList());

            if (!string.IsNullOrEmpty(_headerCurrency)) { currencyIds.Add(_headerCurrency); }
            if (!string.IsNullOrEmpty(_baseCurrency)) { currencyIds.Add(_baseCurrency); }
            if (!string.IsNullOrEmpty(_localCurrency)) { currencyIds.Add(_localCurrency); }

            //remove duplicates
            currencyIds = currencyIds.Distinct().ToList();

            List<CurrencyHistoryDetail> rateEntityList = new List<CurrencyHistoryDetail>();
            try
            {
                rateEntityList = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyIds, InvoiceDate != null ? InvoiceDate.Value : DateTime.Now, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                rateEntityList = null;
            }

            return rateEntityList;
        }

        /// <summary>
        /// Runs synchronously despite being async void, since it awaits nothing. It rounds
        /// LineItemTotal, then fills the five converted amounts. A line already in the target
        /// currency copies the total; otherwise both the target rate and the line currency rate are
        /// needed, and if either is missing that amount keeps the value it already had. All five
        /// are then rounded to two places, with null becoming 0.
        /// </summary>
        public async void CalculateAmounts(List<CurrencyHistoryDetail> rateEntityList, ConsolidatedVessInvoiceDetailResponse lineDetails)
        {
            // pre is both multiplied and divided out in the tax formula below, so it cancels.
            int pre = 100;
            if (rateEntityList != null && rateEntityList.Any())
            {
                var usdCurRate = rateEntityList.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.USDCurrency)).FirstOrDefault();
                var eurCurRate = rateEntityList.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EURCurrency)).FirstOrDefault();
                var lineCurRate = rateEntityList.Where(x => x.CurId == lineDetails.CurrencyId).FirstOrDefault();
                var hdrCurRate = rateEntityList.Where(x => x.CurId == _headerCurrency).FirstOrDefault();
                var baseCurRate = rateEntityList.Where(x => x.CurId == _baseCurrency).FirstOrDefault();
                var localCurRate = rateEntityList.Where(x => x.CurId == _localCurrency).FirstOrDefault();

                // Rounding the total first means every conversion starts from a two-decimal value.
                lineDetails.LineItemTotal = lineDetails.LineItemTotal == null ? null : Math.Round(lineDetails.LineItemTotal.Value, 2);

                //USD = amount × usd_exchange_rate / exchange_rate<currency of the line>
                if (lineDetails.CurrencyId == (EnumsHelper.GetKeyValue(CurrencyConstants.USDCurrency)))
                {
                    lineDetails.LineItemUsd = lineDetails.LineItemTotal;
                }
                else if (usdCurRate != null && usdCurRate.CrhRate != null && lineCurRate != null && lineCurRate.CrhRate != null)
                {
                    // Rates pass through a string into decimal. Example: total 100.00, line
                    // currency rate 2 and USD rate 1 give 100.00 × 1 / 2 = 50.00.
                    lineDetails.LineItemUsd = (lineDetails.LineItemTotal * decimal.Parse((usdCurRate.CrhRate).Value.ToString(), NumberStyles.Float)) / decimal.Parse((lineCurRate.CrhRate).Value.ToString(), NumberStyles.Float);
                }

                //EUR = amount × eur_exchange_rate / exchange_rate<currency of the line>
                if (lineDetails.CurrencyId == (EnumsHelper.GetKeyValue(CurrencyConstants.EURCurrency)))
                {
                    lineDetails.LineItemEur = lineDetails.LineItemTotal;
                }
                else if (eurCurRate != null && eurCurRate.CrhRate != null && lineCurRate != null && lineCurRate.CrhRate != null)
                {
                    lineDetails.LineItemEur = (lineDetails.LineItemTotal * decimal.Parse((eurCurRate.CrhRate).Value.ToString(), NumberStyles.Float)) / decimal.Parse((lineCurRate.CrhRate).Value.ToString(), NumberStyles.Float);
                }

                //HCur = amount × Currency_rate<main currency> / Currency_rate<currency of the line>
                if (lineDetails.CurrencyId == _headerCurrency)
                {
                    lineDetails.LineItemHcur = lineDetails.LineItemTotal;
                }
                else if (hdrCurRate != null && hdrCurRate.CrhRate != null && lineCurRate != null && lineCurRate.CrhRate != null)
                {
                    lineDetails.LineItemHcur = (lineDetails.LineItemTotal * decimal.Parse((hdrCurRate.CrhRate).Value.ToString(), NumberStyles.Float)) / decimal.Parse((lineCurRate.CrhRate).Value.ToString(), NumberStyles.Float);
                }

                //Base = amount × Currency_rate<base currency> / Currency_rate<currency of the line>
                if (lineDetails.CurrencyId == _baseCurrency)
                {
                    lineDetails.LineItemBase = lineDetails.LineItemTotal;
                }
                else if (baseCurRate != null && baseCurRate.CrhRate != null && lineCurRate != null && lineCurRate.CrhRate != null)
                {
                    lineDetails.LineItemBase = (lineDetails.LineItemTotal * decimal.Parse((baseCurRate.CrhRate).Value.ToString(), NumberStyles.Float)) / decimal.Parse((lineCurRate.CrhRate).Value.ToString(), NumberStyles.Float);
                }

                //Local = amount × Currency_rate<local currency> / Currency_rate<currency of the line>
                if (lineDetails.CurrencyId == _localCurrency)
                {
                    lineDetails.LineItemLocal = lineDetails.LineItemTotal;
                }
                else if (localCurRate != null && localCurRate.CrhRate != null && lineCurRate != null && lineCurRate.CrhRate != null)
                {
                    lineDetails.LineItemLocal = (lineDetails.LineItemTotal * decimal.Parse((localCurRate.CrhRate).Value.ToString(), NumberStyles.Float)) / decimal.Parse((lineCurRate.CrhRate).Value.ToString(), NumberStyles.Float);
                }

                lineDetails.LineItemHcur = lineDetails.LineItemHcur != null ? Math.Round((decimal)lineDetails.LineItemHcur, 2) : 0;
                lineDetails.LineItemUsd = lineDetails.LineItemUsd != null ? Math.Round((decimal)lineDetails.LineItemUsd, 2) : 0;
                lineDetails.LineItemEur = lineDetails.LineItemEur != null ? Math.Round((decimal)lineDetails.LineItemEur, 2) : 0;
                lineDetails.LineItemLocal = lineDetails.LineItemLocal != null ? Math.Round((decimal)lineDetails.LineItemLocal, 2) : 0;
                lineDetails.LineItemBase = lineDetails.LineItemBase != null ? Math.Round((decimal)lineDetails.LineItemBase, 2) : 0;

                // Tax is recomputed only for non-tax lines whose code appears in the list, and it
                // is based on the header-currency amount. Example: tax rate 0.2 and LineItemHcur
                // 100.00 give 0.2 × 100 × 100.00 / 100 = 20.00.
                if (TaxCodeList != null && TaxCodeList.Any() && !String.IsNullOrWhiteSpace(lineDetails.TaxCode) && TaxCodeList.Any(x => x.TaxCodeId == lineDetails.TaxCode) && !_isTaxLine)
                {
                    decimal? taxRate = TaxCodeList.Where(x => x.TaxCodeId == lineDetails.TaxCode).FirstOrDefault().Entity.TaxRate;
                    lineDetails.TaxAmount = Decimal.Round((taxRate.Value * pre * lineDetails.LineItemHcur.Value) / 100, 2);
                }
            }
        }

        /// <summary>
        /// Loads tax codes and rates for a country and replaces TaxCodeList with them. Cleanup is
        /// called on the existing collection first; if the call is cancelled or returns nothing,
        /// TaxCodeList keeps that same collection instead of receiving a new one.
        /// </summary>
        public async Task BindTaxCode(string countryId)
        {
            CancellationToken token = GetCurrentCancellationToken();

            if (TaxCodeList != null)
            {
                TaxCodeList.Cleanup();
            }

            List<TaxCodeAndRate> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.GetTaxCodesAndRates(countryId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                TaxCodeList = new SpecialisedObservableCollection<TaxCodeAndRateViewModel>(response.Select(x => new TaxCodeAndRateViewModel(x, NavigationContext, false)));
            }
        }

        #region Support Methods

        /// <summary>
        /// Acts only on tax lines. For each tax code other than E, it sums the TaxAmount of every
        /// line in _invoiceDetails carrying that code, counting nulls as 0 and rounding to two
        /// places. The line whose code matches takes that sum as its rate, and quantity × rate as
        /// its total. Example: two lines with code T carrying 12.50 and 7.25, plus a tax line T
        /// with empty TaxAmount and quantity 1, give that tax line a rate and total of 19.75.
        /// </summary>
        private void UpdateTaxLine(ConsolidatedVessInvoiceDetailResponse invoiceDetails)
        {
            if (TaxCodeList != null && _isTaxLine)
            {
                for (int i = 0; i < TaxCodeList.Count(); i++)
                {
                    // The exclusion compares TaxCode in any letter case, while lines are matched
                    // against TaxCodeId.
                    if (TaxCodeList[i].TaxCode.ToUpper() != "E")
                    {
                        string tax = TaxCodeList[i].TaxCodeId;
                        decimal lineItemRate = _invoiceDetails.Entity.ConsolidatedVessInvoiceDetailTemporaries.Where(y => y.TaxCode == tax).Any() ? Math.Round(_invoiceDetails.Entity.ConsolidatedVessInvoiceDetailTemporaries.Where(y => y.TaxCode == tax).Sum(x => x.TaxAmount.GetValueOrDefault()), 2) : 0.0M;
                        if (invoiceDetails.TaxCode == tax)
                        {
                            invoiceDetails.LineItemRate = lineItemRate;
                            invoiceDetails.LineItemTotal = Convert.ToDecimal(invoiceDetails.LineItemQty) * invoiceDetails.LineItemRate;
                        }
                    }
                }
            }
        }
        #endregion

        #region Dispose       
        /// <summary>
        /// Releases the loaded lists, the selected category, the tax codes and the built credit
        /// note, calling Cleanup on the child view models first. It drops the command so it is
        /// rebuilt on next access, and the base class cleans up last.
        /// </summary>
        public override void Cleanup()
        {
            if (this._attributeDefinitionsForInvoiceHeader != null)
            {
                _attributeDefinitionsForInvoiceHeader.Clear();
                _attributeDefinitionsForInvoiceHeader = null;
            }

            if (_selectedReasonCategory != null)
            {
                _selectedReasonCategory.Cleanup();
                _selectedReasonCategory = null;
            }

            if (this._reasonCategoryList != null)
            {
                _reasonCategoryList.Clear();
                _reasonCategoryList = null;
            }

            if (_taxCodeList != null)
            {
                _taxCodeList.Cleanup();
                _taxCodeList = null;
            }

            if(_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }

            _reverseAndCreditNote = null;
            base.Cleanup();
        }
        #endregion
    }
}
