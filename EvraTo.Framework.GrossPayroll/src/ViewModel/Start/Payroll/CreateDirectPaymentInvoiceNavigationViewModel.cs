/*
 * Turns a set of crew allotment rows, passed in by navigation, into a single request to create an
 * invoice, and validates each row before sending. Refresh reads a parameter dictionary, waits for
 * the header details from the gross payroll service, stamps a reference and a header text on each
 * row, wraps the rows in the invoice list and attaches validation rules to each property. The
 * create command revalidates every row, builds a PostCrewAllotmentsRequest from the list, sends
 * it, reports the outcome, broadcasts the returned id through the messenger and closes the screen.
 * Selection changes and row property changes both lead to RaiseCommandChanges, which re-queries
 * both commands and rebuilds the context menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class CreateDirectPaymentInvoiceNavigationViewModel : BaseNavigationViewModel
    {
        #region Private variables


        /// <summary>
        /// First id from the last successful create call; it is the payload of the refresh message
        /// sent through the messenger.
        /// </summary>
        private string _createRequestId;
        /// <summary>
        /// Taken from the "AllotmentHeader" entry of the navigation parameter and used only to
        /// fetch the header details.
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;
        /// <summary>
        /// Taken from the "HeaderDate" entry; its month-year form is written into the header text
        /// of every row.
        /// </summary>
        private DateTime _headerDate;

        private CreateInvoiceCollectionViewModel _invoiceList;
        private CrewAllotmentDetailsResponseViewModel _crewAllotmentHeader;
        /// <summary>
        /// Display text in the form "id - name", built only after a header has loaded.
        /// </summary>
        private string _coyDetails;

        private RelayCommand _createInvoiceCommand;
        private RelayCommand _removeFromInvoiceListCommand;

        /// <summary>
        /// Last menu list handed out; it is replaced on every read of ContextMenuActions.
        /// </summary>
        private List<MenuItem> _contextMenuActions;

        #endregion

        #region Public value holders and collections

        public CreateInvoiceCollectionViewModel InvoiceList
        {
            get => _invoiceList;

            set => Set(() => InvoiceList, ref _invoiceList, value);
        }

        public CrewAllotmentDetailsResponseViewModel CrewAllotmentHeader
        {
            get => _crewAllotmentHeader;

            set => Set(() => CrewAllotmentHeader, ref _crewAllotmentHeader, value);
        }

        public string CoyDetails
        {
            get => _coyDetails;

            set => Set(() => CoyDetails, ref _coyDetails, value);
        }

        #endregion

        #region Constructor

        public CreateDirectPaymentInvoiceNavigationViewModel() : base("Create Invoice", "Create Invoice")
        {
        }


        #endregion

        #region Methods
        /// <summary>
        /// Fetches the header for the given request. AddIsBusy and RemoveIsBusy are paired through
        /// finally, so the busy indicator is released even when the call is cancelled. A swallowed
        /// cancellation leaves data null, which the steps below treat the same as an empty reply.
        /// </summary>
        async Task GetHeaderDetails(AllotmentSummaryRequest request)
        {
            AddIsBusy();

            CrewAllotmentDetailsResponse data = null;

            try
            {
                data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentHeaderDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The old header is disposed whether or not the new fetch returned anything, so a
            // cancelled or empty fetch leaves CrewAllotmentHeader null and CoyDetails still
            // holding its previous text. Refresh builds the invoice list only when a header is
            // present.
            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }

            if (data != null)
            {
                CrewAllotmentHeader = new CrewAllotmentDetailsResponseViewModel(data, NavigationContext, false);
                // Example: company id "C1" and name "North" give "C1 - North".
                CoyDetails = $"{CrewAllotmentHeader.AccountingCompanyId} - {CrewAllotmentHeader.AccountingCompanyName}";
            }
        }

        /// <summary>
        /// Acts only when exactly one row is selected, and so matches the CanRemove gate. The four
        /// validation rules that SetValidationsForInvoiceList registered are removed first, so
        /// those closures no longer run against a row that has left the list. The row's dirty flag
        /// is cleared before it is removed.
        /// </summary>
        private void RemoveInvoice()
        {
            if (CanRemove())
            {
                if (InvoiceList != null && InvoiceList.SelectedItems != null && InvoiceList.SelectedItems.Any() && InvoiceList.SelectedItemCount == 1)
                {
                    // Iterates over a copy, because removing an item can change the live selection
                    // being enumerated.
                    foreach (CrewPostAllotmentWrapperViewModel item in InvoiceList.SelectedItems.ToList())
                    {
                        if (item.ValidationRules.ContainsKey(GetPropertyName(() => item.InvoiceReference)))
                        {
                            item.RemovePropertyValidation(() => item.InvoiceReference);
                        }

                        if (item.ValidationRules.ContainsKey(GetPropertyName(() => item.BnfAmount)))
                        {
                            item.RemovePropertyValidation(() => item.BnfAmount);
                        }

                        if (item.ValidationRules.ContainsKey(GetPropertyName(() => item.WageAmount)))
                        {
                            item.RemovePropertyValidation(() => item.WageAmount);
                        }

                        if (item.ValidationRules.ContainsKey(GetPropertyName(() => item.AccId)))
                        {
                            item.RemovePropertyValidation(() => item.AccId);
                        }

                        item.ClearIsDirty();
                        InvoiceList.Remove(item);
                    }

                    // The collection instance is unchanged, so this notification makes bindings on
                    // InvoiceList read it again.
                    RaisePropertyChanged(() => InvoiceList);
                }
            }
        }

        /// <summary>
        /// Used both here and as the command's CanExecute. With zero rows selected or with two or
        /// more, removal is disabled.
        /// </summary>
        private bool CanRemove()
        {
            return InvoiceList != null && InvoiceList.Any() && InvoiceList.SelectedItemCount == 1;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Sends nothing unless there is a header, a non-empty list and every row passes.
        /// ValidateInvoiceListTransactions is placed before the All check on purpose: it refreshes
        /// each row's HasValidationErrors, which that check then reads. If any condition fails, the
        /// screen stays open with the errors shown.
        /// </summary>
        private async void CreateInvoice()
        {
            if (CrewAllotmentHeader != null && InvoiceList.Any() && ValidateInvoiceListTransactions() && InvoiceList.All(invoiceTransaction => !invoiceTransaction.HasValidationErrors))
            {
                var request = new PostCrewAllotmentsRequest();
                request.CoyId = CrewAllotmentHeader.AccountingCompanyId;
                request.ClientCurrency = CrewAllotmentHeader.ClientCurr;
                // A fixed posting company id, not taken from the header.
                request.InvoiceHdrPostAcctCmpId = "LIMA00000000";
                request.AllotmentsDetails = new List<AllotmentsDetailsToPost>();

                // Details are added in list order, one for each row.
                foreach (CrewPostAllotmentDetailsViewModel allotment in InvoiceList)
                {
                    var detail = new AllotmentsDetailsToPost();
                    detail.AccountCode = allotment.AccId;
                    detail.WageAmount = allotment.WageAmount;
                    detail.BnfAmount = allotment.BnfAmount;
                    detail.Reference = allotment.InvoiceReference;
                    detail.Text = allotment.InvoiceHeaderText;
                    detail.Pta_ID = allotment.PtaId;
                    // Every row must carry a created date; .Value throws InvalidOperationException
                    // when it is null.
                    detail.TransactionDate = allotment.AllotmentCreatedDate.Value;
                    request.AllotmentsDetails.Add(detail);
                }

                CreateInvoiceProcessResponse response = null;

                AddIsBusy();

                try
                {
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.CreateInvoiceFromCrewAllotments(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response (cancelled or no reply) or an empty id list is reported as a
                // failure. Otherwise the first id decides between the information alert and the
                // error alert, and any Message in the response is shown as an extra error alert
                // even after a success.
                if (response != null && response.ResponseIdList.Any())
                {
                    _createRequestId = response.ResponseIdList.FirstOrDefault();

                    if (!string.IsNullOrEmpty(_createRequestId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice creation started.");

                        // Only recipients registered for this token receive the id.
                        Messenger.Default.Send<string>(_createRequestId, "RefreshOnDirectInvoiceCreationToken");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Invoice creation failed.");
                    }

                    if (!string.IsNullOrEmpty(response.Message))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"{response.Message}");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Invoice creation failed.");
                }

                // Runs after every attempt that got past validation, whether it succeeded or
                // failed.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Checks only that the list is non-empty, so the button stays enabled while rows are
        /// invalid; validation happens when the command runs.
        /// </summary>
        private bool CanCreateInvoice()
        {
            return InvoiceList != null && InvoiceList.Any();
        }

        /// <summary>
        /// Both commands are created on first read. RaiseCommandChanges tests the backing fields
        /// and so never creates them itself.
        /// </summary>
        public RelayCommand CreateInvoiceCommand { get => _createInvoiceCommand ?? (_createInvoiceCommand = new RelayCommand(CreateInvoice, CanCreateInvoice)); }

        public RelayCommand RemoveFromInvoiceListCommand { get => _removeFromInvoiceListCommand ?? (_removeFromInvoiceListCommand = new RelayCommand(RemoveInvoice, CanRemove)); }

        /// <summary>
        /// Every read rebuilds the list. RaiseCommandChanges raises a change for this property, so
        /// the binding picks up a fresh menu that reflects the current command state.
        /// </summary>
        public List<MenuItem> ContextMenuActions
        {
            get => _contextMenuActions = GetContextMenuActions();
        }

        /// <summary>
        /// Called from Refresh, from selection changes in the list and from any property change on
        /// a row.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_createInvoiceCommand != null)
            {
                _createInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (_removeFromInvoiceListCommand != null)
            {
                _removeFromInvoiceListCommand.RaiseCanExecuteChanged();
            }

            RaisePropertyChanged(() => ContextMenuActions);

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears and drops the previous list before building a new one. The single "Remove" entry
        /// is bound to RemoveFromInvoiceListCommand, so it is enabled or disabled by CanRemove.
        /// </summary>
        List<MenuItem> GetContextMenuActions()
        {
            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            List<MenuItem> returnContextMenuActions = new List<MenuItem>();
            returnContextMenuActions.Add(new MenuItem { Command = RemoveFromInvoiceListCommand, Label = "Remove", Icon = "RemoveGeometry" });

            return returnContextMenuActions;
        }

        #endregion

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with the keys "AllotmentHeader", "HeaderDate"
        /// and "CrewPostAllotmentList"; the indexer throws if a key is missing, and the HeaderDate
        /// cast throws if that value is not a DateTime. The header is awaited first because both
        /// the generated references and the list construction depend on it.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            List<CrewPostAllotmentDetailsViewModel> crewPostAllotmentList = null;

            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> postInvoiceTransactions = parameter as Dictionary<string, object>;

                // The as cast yields null for a value of another type, and then the header fetch
                // is skipped.
                _fetchHeaderRequest = postInvoiceTransactions["AllotmentHeader"] as AllotmentSummaryRequest;

                if (_fetchHeaderRequest != null)
                {
                    await GetHeaderDetails(_fetchHeaderRequest);
                }

                _headerDate = (DateTime)postInvoiceTransactions["HeaderDate"];

                crewPostAllotmentList = postInvoiceTransactions["CrewPostAllotmentList"] as List<CrewPostAllotmentDetailsViewModel>;

                if (CrewAllotmentHeader != null)
                {
                    InvoiceList = new CreateInvoiceCollectionViewModel(NavigationContext, chartHeaderId: CrewAllotmentHeader != null ? CrewAllotmentHeader.ChartHeaderId : null);

                    foreach (CrewPostAllotmentDetailsViewModel crewPostallotmentDetailsViewModel in crewPostAllotmentList)
                    {
                        // Reference is company id, the crew source key and the row's PtaId, joined
                        // by hyphens; for example company "C1" and PtaId 42 give "C1-<key>-42".
                        crewPostallotmentDetailsViewModel.Entity.InvoiceReference = CrewAllotmentHeader.AccountingCompanyId + "-" + CrewSourceTypeAbbreviation.Crew.GetKeyValue() + "-" + crewPostallotmentDetailsViewModel.PtaId;
                        // Text is first and last name, then "-Allot-", then the header date as
                        // "MMM-yy" (three-letter month, two-digit year, formatted with the current
                        // culture).
                        crewPostallotmentDetailsViewModel.Entity.InvoiceHeaderText = crewPostallotmentDetailsViewModel.CrewFirstName + " " + crewPostallotmentDetailsViewModel.CrewLastName + "-Allot-" + _headerDate.ToString("MMM-yy");
                    }

                    // Each wrapper is built around the same Entity that was just stamped, so the
                    // generated reference and text appear in the list.
                    InvoiceList.AddRange(crewPostAllotmentList.Select(x => new CrewPostAllotmentWrapperViewModel(x.Entity, NavigationContext, CrewAllotmentHeader != null ? CrewAllotmentHeader.ChartHeaderId : null, null, false)));

                    // Rules are attached after AddRange because the method only walks the rows
                    // that are in the list at that moment.
                    SetValidationsForInvoiceList();
                }
            }

            // From here on, selection changes and edits to any row re-evaluate the commands and
            // rebuild the menu.
            if (InvoiceList != null && InvoiceList.Any())
            {
                InvoiceList.OnSelectedItemsChanged += RaiseCommandChanges;

                InvoiceList.ToList().ForEach(x => x.PropertyChanged += Item_PropertyChanged);
            }

            // Runs even when the parameter was unusable, so the command state always reflects the
            // current list.
            RaiseCommandChanges();
        }


        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Adds one rule for each of InvoiceReference, BnfAmount, WageAmount and AccId, skipping a
        /// property that already has a rule so that repeated calls do not register duplicates. Each
        /// rule first rebuilds the row's whole error list through SetValidationErrors and then
        /// returns the message for its own property; an empty string means the value is valid. When
        /// the header requires invoice approval, most of these checks return empty.
        /// </summary>
        private void SetValidationsForInvoiceList()
        {
            if (InvoiceList != null && InvoiceList.Any() && CrewAllotmentHeader != null)
            {
                foreach (CrewPostAllotmentWrapperViewModel invoiceTransaction in InvoiceList)
                {
                    if (!invoiceTransaction.ValidationRules.ContainsKey(GetPropertyName(() => invoiceTransaction.InvoiceReference)))
                    {
                        invoiceTransaction.AddPropertyValidation(() => invoiceTransaction.InvoiceReference, () =>
                        {
                            SetValidationErrors(invoiceTransaction);

                            if (!CrewAllotmentHeader.IsInvoiceApprovalRequired && string.IsNullOrWhiteSpace(invoiceTransaction.InvoiceReference))
                            {
                                return "Supplier reference number cannot be empty.";
                            }

                            return string.Empty;
                        });
                    }

                    if (!invoiceTransaction.ValidationRules.ContainsKey(GetPropertyName(() => invoiceTransaction.BnfAmount)))
                    {
                        invoiceTransaction.AddPropertyValidation(() => invoiceTransaction.BnfAmount, () =>
                        {
                            SetValidationErrors(invoiceTransaction);

                            // Checked in the order null, negative, zero, and the first match wins.
                            // A value of -5 gives "negative"; a null value fails only the first
                            // test, because lifted comparisons with null are false.
                            if (!CrewAllotmentHeader.IsInvoiceApprovalRequired && invoiceTransaction.BnfAmount == null)
                            {
                                return "Beneficiary amount cannot be empty.";
                            }
                            else if (!CrewAllotmentHeader.IsInvoiceApprovalRequired && invoiceTransaction.BnfAmount < 0)
                            {
                                return "Beneficiary amount cannot be negative.";
                            }
                            else if (!CrewAllotmentHeader.IsInvoiceApprovalRequired && invoiceTransaction.BnfAmount == 0)
                            {
                                return "Beneficiary amount cannot be 0.";
                            }

                            return string.Empty;
                        });
                    }

                    if (!invoiceTransaction.ValidationRules.ContainsKey(GetPropertyName(() => invoiceTransaction.WageAmount)))
                    {
                        invoiceTransaction.AddPropertyValidation(() => invoiceTransaction.WageAmount, () =>
                        {
                            SetValidationErrors(invoiceTransaction);

                            if (!CrewAllotmentHeader.IsInvoiceApprovalRequired && invoiceTransaction.WageAmount == null)
                            {
                                return "Wage amount cannot be empty.";
                            }
                            else if (!CrewAllotmentHeader.IsInvoiceApprovalRequired && invoiceTransaction.WageAmount < 0)
                            {
                                return "Wage amount cannot be negative.";
                            }
                            else if (!CrewAllotmentHeader.IsInvoiceApprovalRequired && invoiceTransaction.WageAmount == 0)
                            {
                                return "Wage amount cannot be 0.";
                            }

                            return string.Empty;
                        });
                    }

                    if (!invoiceTransaction.ValidationRules.ContainsKey(GetPropertyName(() => invoiceTransaction.AccId)))
                    {
                        invoiceTransaction.AddPropertyValidation(() => invoiceTransaction.AccId, () =>
                        {
                            SetValidationErrors(invoiceTransaction);

                            // Applies whether or not approval is required.
                            if (string.IsNullOrWhiteSpace(invoiceTransaction.AccId))
                            {
                                return "Account code cannot be empty.";
                            }
                            else if (!CrewAllotmentHeader.IsInvoiceApprovalRequired && string.Equals(invoiceTransaction.AccId.ToUpper(), "ZP"))
                            {
                                return "Account code cannot be ZP.";
                            }
                            else if (invoiceTransaction.ChartDetailAccountLookup != null && invoiceTransaction.ChartDetailAccountLookup.SelectedItem != null)
                            {
                                string currencyText = string.Empty;

                                ChartAccountDetailResponseViewModel selectedChartItem = invoiceTransaction.ChartDetailAccountLookup.SelectedItem;

                                // An account with no currency type gives no message.
                                if (selectedChartItem.ChartCurrencyType.HasValue)
                                {
                                    switch (selectedChartItem.ChartCurrencyType.Value)
                                    {
                                        case ChartDetailCurrencyType.Fixed:
                                            if (!string.Equals(selectedChartItem.ChartCurrencyId, invoiceTransaction.AllotmentCurrency))
                                            {
                                                currencyText = $"Account invalid due to {"account".ToLower()} currency and {"allotment amount".ToLower()} currency mismatch.";
                                            }
                                            else if (!string.Equals(selectedChartItem.ChartCurrencyId, CrewAllotmentHeader.ClientCurr))
                                            {
                                                currencyText = $"Account invalid due to {"account".ToLower()} currency and {"client".ToLower()} currency mismatch.";
                                            }
                                            else
                                            {
                                                currencyText = string.Empty;
                                            }

                                            break;
                                        default:
                                            currencyText = string.Empty;

                                            break;
                                    }
                                }

                                return currencyText;
                            }

                            return string.Empty;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// The non-short-circuit &amp; makes Validate run on every row even after one has failed;
        /// for rows valid, invalid, valid the flag goes true, false, false. Returns true when there
        /// is no header or the list is empty.
        /// </summary>
        private bool ValidateInvoiceListTransactions()
        {
            bool areTransactionsValid = true;

            if (InvoiceList != null && InvoiceList.Any() && CrewAllotmentHeader != null)
            {
                InvoiceList.ToList().ForEach(invoiceTransaction =>
                {
                    areTransactionsValid = invoiceTransaction.Validate() & areTransactionsValid;

                    this.SetValidationErrors(invoiceTransaction);
                });
            }

            return areTransactionsValid;
        }

        /// <summary>
        /// Rebuilds the row's error list in place, clearing the existing collection rather than
        /// replacing it. Unlike the property rules, which stop at the first message, this collects
        /// every applicable message at once. Header-level problems such as a missing company or
        /// currency are added to every row. With no header the list stays empty and the row counts
        /// as valid.
        /// </summary>
        private void SetValidationErrors(CrewPostAllotmentWrapperViewModel invoiceTransaction)
        {
            if (invoiceTransaction != null)
            {
                if (invoiceTransaction.ValidationErrors == null)
                {
                    invoiceTransaction.ValidationErrors = new SpecialisedObservableCollection<string>();
                }
                else
                {
                    invoiceTransaction.ValidationErrors.Clear();
                }

                if (CrewAllotmentHeader != null)
                {
                    if (!CrewAllotmentHeader.IsInvoiceApprovalRequired)
                    {
                        if (string.IsNullOrWhiteSpace(invoiceTransaction.InvoiceReference))
                        {
                            invoiceTransaction.ValidationErrors.Add("Supplier reference number cannot be empty.");
                        }

                        if (invoiceTransaction.BnfAmount == null)
                        {
                            invoiceTransaction.ValidationErrors.Add("Beneficiary amount cannot be empty.");
                        }

                        // A null BnfAmount adds only the "empty" message here and at the zero
                        // check below, since lifted comparisons with null are false.
                        if (invoiceTransaction.BnfAmount < 0)
                        {
                            invoiceTransaction.ValidationErrors.Add("Beneficiary amount cannot be negative.");
                        }

                        if (invoiceTransaction.BnfAmount == 0)
                        {
                            invoiceTransaction.ValidationErrors.Add("Beneficiary amount cannot be 0.");
                        }

                        if (invoiceTransaction.WageAmount == null)
                        {
                            invoiceTransaction.ValidationErrors.Add("Wage amount cannot be empty.");
                        }

                        if (invoiceTransaction.WageAmount < 0)
                        {
                            invoiceTransaction.ValidationErrors.Add("Wage amount cannot be negative.");
                        }

                        if (invoiceTransaction.WageAmount == 0)
                        {
                            invoiceTransaction.ValidationErrors.Add("Wage amount cannot be 0.");
                        }

                        if (!string.IsNullOrWhiteSpace(invoiceTransaction.AccId) && string.Equals(invoiceTransaction.AccId.ToUpper(), "ZP"))
                        {
                            invoiceTransaction.ValidationErrors.Add("Account code cannot be ZP.");
                        }

                        // These header checks are repeated for each row, so every row carries the
                        // same company and currency messages.
                        if (string.IsNullOrWhiteSpace(CrewAllotmentHeader.AccountingCompanyId) || string.IsNullOrWhiteSpace(CrewAllotmentHeader.AccountingCompanyName))
                        {
                            invoiceTransaction.ValidationErrors.Add("Accounting company is not assigned to client.");
                        }

                        if (string.IsNullOrWhiteSpace(CrewAllotmentHeader.AccCompanyCurr))
                        {
                            invoiceTransaction.ValidationErrors.Add("Accounting company currency missing.");
                        }

                        if (string.IsNullOrWhiteSpace(CrewAllotmentHeader.ClientCurr))
                        {
                            invoiceTransaction.ValidationErrors.Add("Client currency missing.");
                        }
                    }

                    if (string.IsNullOrWhiteSpace(invoiceTransaction.AccId))
                    {
                        invoiceTransaction.ValidationErrors.Add("Account code cannot be empty.");
                    }

                    // Check for currency mismatch

                    if (!string.Equals(invoiceTransaction.AllotmentCurrency, CrewAllotmentHeader.ClientCurr))
                    {
                        invoiceTransaction.ValidationErrors.Add($"{"Allotment Amount"} currency does not match with {"client".ToLower()} currency.");
                    }

                    if (invoiceTransaction.ChartDetailAccountLookup != null && invoiceTransaction.ChartDetailAccountLookup.SelectedItem != null)
                    {
                        ChartAccountDetailResponseViewModel selectedChartItem = invoiceTransaction.ChartDetailAccountLookup.SelectedItem;

                        if (selectedChartItem.ChartCurrencyType.HasValue)
                        {
                            switch (selectedChartItem.ChartCurrencyType.Value)
                            {
                                // For Variable accounts the accounting company currency stands in
                                // for the account currency and is compared with the allotment
                                // currency first, then with the client currency.
                                case ChartDetailCurrencyType.Variable:
                                    {
                                        if (!string.Equals(CrewAllotmentHeader.AccCompanyCurr, invoiceTransaction.AllotmentCurrency))
                                        {
                                            invoiceTransaction.ValidationErrors.Add($"Account invalid due to {"accounting company".ToLower()} currency and {"allotment amount".ToLower()} currency mismatch.");
                                        }
                                        else if (!string.Equals(CrewAllotmentHeader.AccCompanyCurr, CrewAllotmentHeader.ClientCurr))
                                        {
                                            invoiceTransaction.ValidationErrors.Add($"Account invalid due to {"accounting company".ToLower()} currency and {"client".ToLower()} currency mismatch.");
                                        }
                                    }

                                    break;
                                // For Fixed accounts the chart's own currency is compared, and the
                                // message ends with the account id.
                                case ChartDetailCurrencyType.Fixed:
                                    {
                                        if (!string.Equals(selectedChartItem.ChartCurrencyId, invoiceTransaction.AllotmentCurrency))
                                        {
                                            invoiceTransaction.ValidationErrors.Add($"Account invalid due to {"account".ToLower()} currency and {"allotment amount".ToLower()} currency mismatch : {selectedChartItem.AccountId}");
                                        }
                                        else if (!string.Equals(selectedChartItem.ChartCurrencyId, CrewAllotmentHeader.ClientCurr))
                                        {
                                            invoiceTransaction.ValidationErrors.Add($"Account invalid due to {"account".ToLower()} currency and {"client".ToLower()} currency mismatch : {selectedChartItem.AccountId}");
                                        }
                                    }

                                    break;
                            }
                        }
                    }
                }

                // CreateInvoice reads this flag after ValidateInvoiceListTransactions has
                // refreshed it.
                invoiceTransaction.HasValidationErrors = invoiceTransaction.ValidationErrors != null && invoiceTransaction.ValidationErrors.Any();
            }
        }

        /// <summary>
        /// Dropping the command fields means a later read would build new commands. The list is
        /// cleaned through its field, so no property change is raised for it, while the header goes
        /// through its setter and does raise a change. The menu list is cleared before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _createInvoiceCommand = null;
            _removeFromInvoiceListCommand = null;

            if (_invoiceList != null)
            {
                _invoiceList.Cleanup();
                _invoiceList = null;
            }

            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }

            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            base.Cleanup();
        }
    }
}
