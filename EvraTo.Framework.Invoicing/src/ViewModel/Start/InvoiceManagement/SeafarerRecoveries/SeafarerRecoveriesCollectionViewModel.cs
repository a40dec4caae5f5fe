/*
 * Drives a paged, scrolling list of seafarer recovery lines and the commands that act on the
 * selected lines. GetItems loads one page of up to 500 lines with the filter given to
 * SetSeafarerDetails. It then runs three lookups at the same time: account auxiliaries, crew
 * service details and invoice line references. Each line is wrapped in a row view model together
 * with its matches. A two-step copy lets CopyFrom hold one source line and ApplyCopy send it to
 * the selected targets. While a source is held, the logs, invoice link, confirm credit, change
 * company and edit PCN commands stay disabled.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.Data.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public partial class SeafarerRecoveriesCollectionViewModel : BaseScrollCollection<EntSeafarerRecoveriesDetailsResponseViewModel>
    {
        /// <summary>
        /// Callback from the owner, run on every selected-item change and handed to each row view
        /// model; it is null when built with the one-argument constructor, hence the null checks.
        /// </summary>
        private Action _raisedCommandChanges;
        /// <summary>
        /// Filter stored by SetSeafarerDetails; GetItems sends it with every page request and reads
        /// its CoyIds for the auxiliary lookup, so it must be set before the first load.
        /// </summary>
        private SeafarerRecoveriesSearchRequest _seafarerRecoveriesSearchRequest;
        /// <summary>
        /// Lookup list passed unchanged into each row view model; null for the one-argument
        /// constructor.
        /// </summary>
        private List<FNAttributeLookupCodeDetails> _recoveryActionList;
        /// <summary>
        /// Company stored by SetAccountingCompany and passed into each row view model built by
        /// later loads.
        /// </summary>
        private AccCompanyDetail _accountingCompany;
        /// <summary>
        /// Source line held by CopyFrom for a copy; while non-null, most selection commands are
        /// disabled, and every GetItems reload clears it.
        /// </summary>
        private EntSeafarerRecoveriesDetailsResponseViewModel _selectedCopyItem = null;
        /// <summary>
        /// Set by CopyFrom when a source is chosen and reset by each GetItems reload.
        /// </summary>
        private bool _showCopyLineNote = false;

        /// <summary>
        /// The class itself writes the backing field directly, so assigning through this setter
        /// raises the property change but neither sets IsSelectedCopyLine nor re-evaluates any
        /// command.
        /// </summary>
        public EntSeafarerRecoveriesDetailsResponseViewModel SelectedCopyItem
        {
            get => _selectedCopyItem;
            set => Set(() => SelectedCopyItem, ref _selectedCopyItem, value);
        }

        public bool ShowCopyLineNote
        {
            get => _showCopyLineNote;
            set => Set(() => ShowCopyLineNote, ref _showCopyLineNote, value);
        }

        #region >----------------------------------------Commands---------------------------------------<

        private RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel> _getAuxiliariesCommand;
        /// <summary>
        /// Created on first access; it acts on the row passed as the command parameter rather than
        /// the selection, and has no can-execute check.
        /// </summary>
        public RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel> GetAuxiliariesCommand
        {
            get
            {
                return _getAuxiliariesCommand
                    ?? (_getAuxiliariesCommand = new RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel>
                    (GetAuxiliaryDescriptions));
            }
        }

        private RelayCommand _viewLogsCommand;
        /// <summary>
        /// Created on first access; its enabled state is re-evaluated on selection changes and on
        /// every reload.
        /// </summary>
        public RelayCommand ViewLogsCommand
        {
            get
            {
                return _viewLogsCommand
                    ?? (_viewLogsCommand = new RelayCommand(ViewLogs, CanViewLogs));
            }
        }

        private RelayCommand _navigateInvoiceLinkDetail = null;
        /// <summary>
        /// Created on first access; enabled only when the selection shares one invoice voucher and
        /// no copy source is held.
        /// </summary>
        public RelayCommand NavigateInvoiceLinkDetail
        {
            get
            {
                return _navigateInvoiceLinkDetail
                    ?? (_navigateInvoiceLinkDetail = new RelayCommand(NavigateToInvoiceLinkDialog, CanNavigateToInvoiceLinkDialog));
            }
        }


        private RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel> _showDuplicatesCommand;
        /// <summary>
        /// Acts on the row passed as the parameter and has no can-execute check, so that row must
        /// be non-null, as ShowDuplicateRecoveries reads its members.
        /// </summary>
        public RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel> ShowDuplicatesCommand
        {
            get
            {
                return _showDuplicatesCommand
                    ?? (_showDuplicatesCommand = new RelayCommand<EntSeafarerRecoveriesDetailsResponseViewModel>
                    (ShowDuplicateRecoveries));
            }
        }

        private RelayCommand _confirmCreditReceivedCommand = null;
        /// <summary>
        /// Enabled only for a selection made up entirely of auto-consumed duplicate lines.
        /// </summary>
        public RelayCommand ConfirmCreditReceivedCommand
        {
            get
            {
                return _confirmCreditReceivedCommand
                    ?? (_confirmCreditReceivedCommand = new RelayCommand(ConfirmCreditReceived, CanConfirmCreditReceived));
            }
        }

        private RelayCommand _changeCompanyCommand;
        /// <summary>
        /// Enabled for one selected line whose action is an effective debit note or a credit
        /// received, while the navigation context is clean.
        /// </summary>
        public RelayCommand ChangeCompanyCommand
        {
            get
            {
                return _changeCompanyCommand
                    ?? (_changeCompanyCommand = new RelayCommand(ChangeCompanyAndCoy, CanChangeCompany));
            }
        }
        private RelayCommand _editPCNCommand;
        /// <summary>
        /// Enabled for one selected line that is not used in auto consume.
        /// </summary>
        public RelayCommand EditPCNCommand
        {
            get
            {
                return _editPCNCommand
                    ?? (_editPCNCommand = new RelayCommand(EditPcn, CanEditPcn));
            }
        }

        private RelayCommand _refreshCommand;
        #endregion
        #region Logs
        /// <summary>
        /// Sends four identifiers of the current line, keyed by name, to the audit log dialog;
        /// CanViewLogs ensures exactly one line is selected.
        /// </summary>
        private void ViewLogs()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("SeafarerRecoveryId", SelectedItem.SeafarerRecoveryId);
            parameters.Add("CrewPCN", SelectedItem.CrewPCN);
            parameters.Add("RecoveryCompany", SelectedItem.RecoveryCompany);
            parameters.Add("Account", SelectedItem.Account);
            VMService.ModuleNavigationService.Invoicing.NavigateSeafarerRecoveryAuditLogsDialog(NavigationContext, parameters);
        }

        private bool CanViewLogs()
        {
            // Requires exactly one selected line and no held copy source.
            return SelectedItems != null && SelectedItems.Count == 1 && SelectedItem != null && _selectedCopyItem == null;
        }
        #endregion 

        #region ContextCommands
        private RelayCommand _copyFromCommand = null;
        /// <summary>
        /// The only selection command that stays enabled while a source is held, so a different
        /// source line can replace it.
        /// </summary>
        public RelayCommand CopyFromCommand
        {
            get
            {
                return _copyFromCommand
                    ?? (_copyFromCommand = new RelayCommand(CopyFrom, CanCopyFrom));
            }
        }

        private RelayCommand _applyCopyCommand = null;
        /// <summary>
        /// Enabled only when a source is held and at least one target line is selected.
        /// </summary>
        public RelayCommand ApplyCopyCommand
        {
            get
            {
                return _applyCopyCommand
                    ?? (_applyCopyCommand = new RelayCommand(ApplyCopy, CanApplyCopy));
            }
        }
        #endregion

        /// <summary>
        /// AutoPage is switched on here and switched off again in Cleanup.
        /// </summary>
        public SeafarerRecoveriesCollectionViewModel(INavigationContext navigationContext, List<FNAttributeLookupCodeDetails> recoveryActionList, Action raisedCommandChanges)
            : base(navigationContext, false)
        {
            AutoPage = true;
            _recoveryActionList = recoveryActionList;
            _raisedCommandChanges = raisedCommandChanges;
        }

        /// <summary>
        /// A list without recovery actions and without a command callback, for the consumed recoveries.
        /// </summary>
        public SeafarerRecoveriesCollectionViewModel(INavigationContext navigationContext)
            : this(navigationContext, null, null)
        {
        }

        /// <summary>
        /// Re-evaluates every command whose enabled state reads the multi-selection; the null
        /// checks skip commands whose getters have not yet created them. The two parameter commands
        /// are left out because they have no can-execute check.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<EntSeafarerRecoveriesDetailsResponseViewModel> items)
        {
            if (_navigateInvoiceLinkDetail != null)
            {
                _navigateInvoiceLinkDetail.RaiseCanExecuteChanged();
            }

            if (_viewLogsCommand != null)
            {
                _viewLogsCommand.RaiseCanExecuteChanged();
            }

            if (_confirmCreditReceivedCommand != null)
            {
                _confirmCreditReceivedCommand.RaiseCanExecuteChanged();
            }

            if (_changeCompanyCommand != null)
            {
                _changeCompanyCommand.RaiseCanExecuteChanged();
            }

            if (_editPCNCommand != null)
            {
                _editPCNCommand.RaiseCanExecuteChanged();
            }

            if (_copyFromCommand != null)
            {
                _copyFromCommand.RaiseCanExecuteChanged();
            }

            if (_applyCopyCommand != null)
            {
                _applyCopyCommand.RaiseCanExecuteChanged();
            }

            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Every call is a reload, so it first discards any held copy source.
        /// </summary>
        protected override async Task<ScrollResult<List<EntSeafarerRecoveriesDetailsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Clears the flag on the old source row so IsSelectedCopyLine is not left set on a
            // line that is no longer the source.
            if (_selectedCopyItem != null)
            {
                _selectedCopyItem.IsSelectedCopyLine = false;
            }
            _selectedCopyItem = null;
            ShowCopyLineNote = false;
            // These commands read _selectedCopyItem, which was just written without notification,
            // so each one is re-evaluated by hand.
            _viewLogsCommand?.RaiseCanExecuteChanged();
            _navigateInvoiceLinkDetail?.RaiseCanExecuteChanged();
            _confirmCreditReceivedCommand?.RaiseCanExecuteChanged();
            _changeCompanyCommand?.RaiseCanExecuteChanged();
            _editPCNCommand?.RaiseCanExecuteChanged();
            _copyFromCommand?.RaiseCanExecuteChanged();
            _applyCopyCommand?.RaiseCanExecuteChanged();
            PagedResponse<List<EntSeafarerRecoveriesDetailsResponse>> data = null;
            // Overrides whatever page size the caller asked for.
            request.PageSize = 500;

            SeafarerRecoveriesPagedSearchRequest SearchRequest = new SeafarerRecoveriesPagedSearchRequest()
            {
                PagedRequest = request,
                SearchRequest = _seafarerRecoveriesSearchRequest
            };

            AddIsBusy();
            try
            {
                // On cancellation the exception is swallowed and data stays null, which leads to
                // the empty result below.
                data = await VMService.DataService.SSFinanceAPI.FetchOCRSeafarerRecoveryDetailsPaged(SearchRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The three lookups use keys taken from this page. Auxiliary lookups use the first
            // company id of the filter and the distinct, non-blank accounts other than "ZP".
            // Service lookups use the distinct non-null service ids, and line lookups use the
            // distinct invoice line ids. Accounts A, A, B and a blank one give [A, B].
            if (data != null && data.Result != null && data.Result.Any())
            {
                //Aux Information
                AcccompanyAuxSearchRequest auxRequest = new AcccompanyAuxSearchRequest()
                {
                    CoyId = _seafarerRecoveriesSearchRequest.CoyIds.FirstOrDefault(),
                    MultipleAccountCodes = data.Result.Where(x => !string.IsNullOrWhiteSpace(x.Account) && x.Account != "ZP").Select(x => x.Account).Distinct().ToList()
                };

                //Service Information
                List<string> setIds = data.Result.Where(x => x.ServiceId != null).Select(x => x.ServiceId).Distinct().ToList();

                //Line Details
                List<string> indIds = data.Result.Select(x => x.InvLineId).Distinct().ToList();

                List<AcccompanyAuxMain> auxResponse = null;
                List<CrwSrvDetailResponse> crewServiceDetails = null;
                List<EntityInvoiceDetails> lineDetails = null;

                // All three tasks start before any await, so the lookups run concurrently; WhenAll
                // waits for all of them. Each helper returns null on cancellation, and any other
                // exception is rethrown here.
                Task[] taskArray = new Task[3];
                Task<List<AcccompanyAuxMain>> auxResponseResult = GetAccCompanyEntityAuxDetail(auxRequest, token);
                taskArray[0] = auxResponseResult;
                Task<List<CrwSrvDetailResponse>> crewServiceDetailsResult = GetCrewServiceDetailBySetIds(setIds, token);
                taskArray[1] = crewServiceDetailsResult;
                Task<List<EntityInvoiceDetails>> lineDetailsResult = GetLineDetailsByInvoiceDetailIds(indIds, token);
                taskArray[2] = lineDetailsResult;

                await Task.WhenAll(taskArray);

                // After WhenAll every task has finished, so reading Result does not block.
                if (auxResponseResult != null)
                {
                    auxResponse = auxResponseResult.Result;
                }
                if (crewServiceDetailsResult != null)
                {
                    crewServiceDetails = crewServiceDetailsResult.Result;
                }
                if (lineDetailsResult != null)
                {
                    lineDetails = lineDetailsResult.Result;
                }

                // Each row is matched by account to AccId, by service id to SetId and by invoice
                // line id to IndId. The first match is used, and a missing lookup or no match
                // gives null. A line with account B gets the auxiliary record whose AccId is B.
                var vms = data.Result.Select(x => new EntSeafarerRecoveriesDetailsResponseViewModel
                    (x, NavigationContext, _recoveryActionList,
                                        _raisedCommandChanges, _accountingCompany,
                                        auxResponse != null && auxResponse.Any(y => y.AccId == x.Account) ? auxResponse.FirstOrDefault(y => y.AccId == x.Account) : null,
                                        crewServiceDetails != null && crewServiceDetails.Any(y => y.SetId == x.ServiceId) ? crewServiceDetails.FirstOrDefault(y => y.SetId == x.ServiceId) : null,
                                        lineDetails != null && lineDetails.Any(y => y.IndId == x.InvLineId) ? lineDetails.FirstOrDefault(y => y.IndId == x.InvLineId).Reference : null)).ToList();

                // Paging values come from the server response rather than the request.
                return new ScrollResult<List<EntSeafarerRecoveriesDetailsResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            // Reached on cancellation, on a null response or when the page has no lines.
            return ScrollResult<List<EntSeafarerRecoveriesDetailsResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Notifies the owner through the callback, then re-evaluates only the logs command.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (_raisedCommandChanges != null)
            {
                _raisedCommandChanges();
            }

            if (_viewLogsCommand != null)
            {
                _viewLogsCommand.RaiseCanExecuteChanged();
            }
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Only stores the filter; no reload happens until the next GetItems call.
        /// </summary>
        public void SetSeafarerDetails(SeafarerRecoveriesSearchRequest request)
        {
            _seafarerRecoveriesSearchRequest = request;
        }

        /// <summary>
        /// The command handler returns as soon as the await begins, before the auxiliary lookups
        /// finish; a null row or a row without lookups is ignored.
        /// </summary>
        private async void GetAuxiliaryDescriptions(EntSeafarerRecoveriesDetailsResponseViewModel detailLevelViewModel)
        {
            if (detailLevelViewModel != null && detailLevelViewModel.AuxiliaryLookups != null)
            {
                await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();
            }
        }

        public void NavigateToInvoiceLinkDialog()
        {
            // Pairs the recovery id with the invoice line id for each selected line whose recovery
            // id is not blank. Company and voucher come from SelectedItem, which
            // CanNavigateToInvoiceLinkDialog guarantees shares one voucher with the rest.
            List<Tuple<string, string>> paramValues = SelectedItems.Where(Item => !string.IsNullOrWhiteSpace(Item.SeafarerRecoveryId))
                                                                    .Select(Item => Tuple.Create(Item.SeafarerRecoveryId, Item.InvLineId)).ToList();

            VMService.ModuleNavigationService.Invoicing.NavigateSeafarerRecoveryLinkInvoiceDetailDialog(NavigationContext, SelectedItem.InvCoyId, SelectedItem.InvVoucher, paramValues);
        }
        public bool CanNavigateToInvoiceLinkDialog()
        {
            // A distinct count of one means the selection is non-empty and has a single voucher:
            // V1, V1 enables the command, V1, V2 gives 2 and an empty selection gives 0, both of
            // which disable it.
            return SelectedItems != null && (SelectedItems.Select(e => e.InvVoucher).Distinct().Count() == 1) && _selectedCopyItem == null;
        }

        /// <summary>
        /// Only row view models built by later loads receive the new company.
        /// </summary>
        public void SetAccountingCompany(AccCompanyDetail acccompany)
        {
            _accountingCompany = acccompany;
        }

        private void ShowDuplicateRecoveries(EntSeafarerRecoveriesDetailsResponseViewModel recovery)
        {
            // Passes the row's entity and its invoice status description to the duplicates dialog.
            VMService.ModuleNavigationService.Invoicing.NavigateSeafarerRecoveryDuplicatesDialog(NavigationContext, recovery.Entity, recovery.InvoiceStatusDesc);
        }

        private bool CanConfirmCreditReceived()
        {
            // Every selected line must have the action "Duplicate" and IsUsedInAutoConsume set to
            // true; a null flag counts as false.
            return SelectedItems != null && SelectedItems.Any() && SelectedItems.All(x => x.RecoveryAction == "Duplicate" && (x.IsUsedInAutoConsume.HasValue && x.IsUsedInAutoConsume.Value)) && _selectedCopyItem == null;
        }

        private void ConfirmCreditReceived()
        {
            // The callback goes on only for an explicit true; null or false cancels.
            VMService.DialogService.Confirm("Are you sure you want to confirm credit received for selected recoveries?", async obj =>
            {
                if (obj != null && obj.Value)
                {
                    await ConfirmCreditReceivedAsync();
                }
            });
        }

        /// <summary>
        /// Sends the ids of all selected lines in one call. A true result shows a success alert and
        /// reloads the list, which also clears any copy source. A false result shows a warning.
        /// </summary>
        private async Task ConfirmCreditReceivedAsync()
        {
            // Uses the base class's current token, so a cancellation leaves result false and the
            // warning is shown.
            CancellationToken token = GetCurrentCancellationToken();
            List<string> recoveryIds = new List<string>();

            if (SelectedItems != null && SelectedItems.Any())
            {
                recoveryIds = SelectedItems.Select(x => x.SeafarerRecoveryId).ToList();
            }

            bool result = false;

            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSFinanceAPI.ConfirmSeafarerRecoveryCreditReceived(recoveryIds, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "You have confirmed the credit received for selected recoveries.");
                Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Confirm credit received for selected recoveries are failed.");
            }
        }

        private bool CanChangeCompany()
        {
            // The action is compared with the description text of the two enum values, not with
            // the values themselves. A dirty navigation context also disables the command.
            return NavigationContext != null && !NavigationContext.IsDirty && SelectedItems != null && SelectedItems.Count == 1 && SelectedItem != null
                   && (SelectedItem.RecoveryAction == OCRSeafarerRecoveryAction.EffectiveDebitNote.GetDescription() || SelectedItem.RecoveryAction == OCRSeafarerRecoveryAction.CreditReceived.GetDescription())
                   && _selectedCopyItem == null;
        }

        /// <summary>
        /// Opens the dialog that changes the recovery company of the selected line; the list reloads after a save.
        /// </summary>
        private void ChangeCompanyAndCoy()
        {
            // Rechecks the whole condition when run, since IsDirty is part of it and nothing here
            // re-raises CanExecuteChanged when IsDirty changes.
            if (!CanChangeCompany())
            {
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "RefreshAction", new Action(Refresh) },
                { "IsVesselAuxAvailable", SelectedItem.IsVesselAuxAvailable },
                { "SeafarerRecovery", SelectedItem.Entity }
            };
            // The dialog is found by its module name and view name strings and opened in this
            // list's navigation context.
            VMService.DialogService.ShowInContext("Invoicing", "SeafarerRecoveryEditCompanyDialogView", parameters, NavigationContext);
        }

        private bool CanEditPcn()
        {
            // A null IsUsedInAutoConsume passes this test just as false does; only true blocks
            // editing.
            return SelectedItems != null && SelectedItems.Count == 1 && SelectedItem != null
                && (SelectedItem.IsUsedInAutoConsume != true) && _selectedCopyItem == null;
        }

        /// <summary>
        /// Opens the dialog that changes the seafarer (PCN) of the selected line; the list reloads after a save.
        /// </summary>
        private void EditPcn()
        {
            // Rechecks the condition when run, in case the command's enabled state was not
            // re-evaluated after the last change.
            if (!CanEditPcn())
            {
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "RefreshAction", new Action(Refresh) },
                { "SeafarerRecovery", SelectedItem.Entity }
            };
            VMService.DialogService.ShowInContext("Invoicing", "SeafarerRecoveryEditPcnDialogView", parameters, NavigationContext);
        }

        private bool CanCopyFrom()
        {
            // The held copy source is not checked here, so a new source can be picked at any time.
            return SelectedItems != null && SelectedItems.Count == 1 && SelectedItem != null;
        }

        /// <summary>
        /// A line with a blank action is rejected with a warning. Otherwise the new line replaces
        /// any earlier source, whose flag is cleared, and becomes the flagged source. The current
        /// line is then cleared and the note is shown.
        /// </summary>
        private void CopyFrom()
        {
            if (SelectedItem != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedItem.RecoveryAction))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Action cannot be empty for seafarer recovery line.");
                }
                else if (SelectedItems != null && SelectedItems.Count == 1)
                {
                    if (_selectedCopyItem != null)
                    {
                        _selectedCopyItem.IsSelectedCopyLine = false;
                    }

                    _selectedCopyItem = SelectedItem;
                    _selectedCopyItem.IsSelectedCopyLine = true;
                    // ApplyCopy needs a new SelectedItem, so the source line is not left as the
                    // current line for the target selection.
                    SelectedItem = null;
                    ShowCopyLineNote = true;
                }
            }
        }

        private bool CanApplyCopy()
        {
            // The source line is not excluded, so it may itself be among the selected targets.
            return SelectedItems != null && SelectedItems.Any() && SelectedItem != null && _selectedCopyItem != null;
        }

        /// <summary>
        /// Opens the dialog that copies the source line's recovery details onto the selected lines; the list
        /// reloads after a save.
        /// </summary>
        private void ApplyCopy()
        {
            if (!CanApplyCopy())
            {
                return;
            }

            // The selection is copied into a new collection, so later changes to the selection do
            // not alter the list handed to the dialog.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "RefreshAction", new Action(Refresh) },
                { "SelectedItemsForCopy", new System.Collections.ObjectModel.ObservableCollection<EntSeafarerRecoveriesDetailsResponseViewModel>(SelectedItems) },
                { "SelectedCopyItem", _selectedCopyItem }
            };
            VMService.DialogService.ShowInContext("Invoicing", "SeafarerRecoveryApplyCopyDialogView", parameters, NavigationContext);
        }

        /// <summary>
        /// With no account codes no call is made. Otherwise it asks for page 1 with a page size of
        /// twice the code count, so 3 codes give 6. It returns null when there are no codes, on
        /// cancellation or on an empty result.
        /// </summary>
        private async Task<List<AcccompanyAuxMain>> GetAccCompanyEntityAuxDetail(AcccompanyAuxSearchRequest auxRequest, CancellationToken token)
        {
            List<AcccompanyAuxMain> auxResponse = null;

            if (auxRequest.MultipleAccountCodes.Any())
            {
                PagedResponse<List<AcccompanyAuxMain>> result = null;

                PagedRequest pagedRequest = new PagedRequest()
                {
                    PageSize = auxRequest.MultipleAccountCodes.Count * 2,
                    PageNumber = 1
                };

                AddIsBusy();
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyEntityAuxDetail(new CorePagedRequest<AcccompanyAuxSearchRequest>(pagedRequest, auxRequest), token);

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null && result.Result.Any())
                {
                    auxResponse = result.Result;
                }
            }
            return auxResponse;
        }

        /// <summary>
        /// Returns null for a null or empty id list, with no call made, or when the request is
        /// cancelled.
        /// </summary>
        private async Task<List<CrwSrvDetailResponse>> GetCrewServiceDetailBySetIds(List<string> setIds, CancellationToken token)
        {
            List<CrwSrvDetailResponse> crewServiceDetails = null;

            if (setIds != null && setIds.Any())
            {
                AddIsBusy();
                try
                {
                    crewServiceDetails = await VMService.DataService.AccountsServiceCoreAPI.GetCrewServiceDetailBySetIds(setIds, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return crewServiceDetails;
        }

        /// <summary>
        /// Returns null for a null or empty id list, with no call made, or when the request is
        /// cancelled.
        /// </summary>
        private async Task<List<EntityInvoiceDetails>> GetLineDetailsByInvoiceDetailIds(List<string> indIds, CancellationToken token)
        {
            List<EntityInvoiceDetails> lineDetails = null;

            if (indIds != null && indIds.Any())
            {
                AddIsBusy();
                try
                {
                    lineDetails = await VMService.DataService.AccountsServiceCoreAPI.GetLineDetailsByInvoiceDetailIds(indIds, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return lineDetails;
        }

        /// <summary>
        /// Drops the filter, company and held source line, and cleans up the source row first. It
        /// clears the command fields, so a later access through a getter would build new commands.
        /// AutoPage is switched off before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_seafarerRecoveriesSearchRequest != null)
            {
                _seafarerRecoveriesSearchRequest = null;
            }

            if (_accountingCompany != null)
            {
                _accountingCompany = null;
            }

            if (_selectedCopyItem != null)
            {
                _selectedCopyItem.Cleanup();
                _selectedCopyItem = null;
            }
            _navigateInvoiceLinkDetail = null;
            _viewLogsCommand = null;
            _getAuxiliariesCommand = null;
            _raisedCommandChanges = null;
            _showDuplicatesCommand = null;
            _confirmCreditReceivedCommand = null;
            _changeCompanyCommand = null;
            _editPCNCommand = null;
            _copyFromCommand = null;
            _applyCopyCommand = null;
            AutoPage = false;
            base.Cleanup();
        }
    }
}
