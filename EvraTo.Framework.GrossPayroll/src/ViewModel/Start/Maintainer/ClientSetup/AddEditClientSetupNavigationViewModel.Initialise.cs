/*
 * Prepares the add/edit client setup screen and reconciles a client's saved settings with freshly
 * loaded lookup lists. It resets screen state and reads the client id and multi-vessel flag from a
 * dictionary parameter. It then loads all lookups concurrently and builds either a new client or
 * an existing one. Saved pay scale items, movements, accumulators and configurable statuses are
 * matched against the loaded lists and marked selected before change handlers are attached. Enable
 * flags are derived from the client's settings last. The order matters: lookups must be loaded
 * before matching, and _isInitialLoad is cleared only at the very end.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public partial class AddEditClientSetupNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Initialise client details screen, either to add or edit client details
        /// </summary>
        /// <param name="parameter">
        /// if Null, then create new client setup scenario
        /// else load data
        /// </param>
        protected override async Task Initialise(object parameter)
        {
            // Screen state is reset on every call, so reopening the screen starts from defaults
            // rather than from values left by a previous client.
            CountOfChars = 0;
            CCRecipientsList = new ObservableCollection<string>();
            IsEmailAvailable = true;
            ShowAllPayScalePermit = true;
            ShowAllMovementFlag = true;
            Dictionary<string, object> navigationParameters;
            bool isClientHasMultipleVessel = false;

            // The key string for the on-board transactions status is computed once here, from the
            // same helper used later to find that status in ConfigurableStatusList.
            OnBoardTransactionStatus = EnumsHelper.GetKeyValue(PayrollStatus.OnBoardTransactions);
            IsAllowMovementListEnabled = true;

            Closed += AddEditClientSetupNavigationViewModel_Closed;
            // The previous token is released before a new one is created, and the new token is
            // passed to every load below.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelationToken = CreateCurrentCancelationToken();

            // The collection is created only when absent, so on reinitialisation the same instance
            // is reused and its items are re-marked below.
            if (ConfigurableStatusList == null)
            {
                ConfigurableStatusList = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext);
            }


            // The dictionary must contain both "ClientId" and "IsClientHasMultipleVessel". A
            // missing key throws KeyNotFoundException and a wrong value type throws
            // InvalidCastException. Any other parameter leaves _clientIdentifier at its current
            // value, because the field is not reset in this method.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                navigationParameters = parameter as Dictionary<string, object>;
                _clientIdentifier = (string)navigationParameters["ClientId"];
                isClientHasMultipleVessel = (bool)navigationParameters["IsClientHasMultipleVessel"];
            }

            // The lookups run concurrently, and WhenAll completes only when every task has
            // finished, rethrowing if any task faulted. The pay scale list is the only load that
            // depends on the client, which is why _clientIdentifier must already be set at this
            // point.
            await Task.WhenAll(GetScheduleTemplate(cancelationToken),
                               GetPortageTemplateList(cancelationToken),
                               GetPeriodClosureList(cancelationToken),
                               GetPaySlipFormat(cancelationToken),
                               GetPayFrequencyList(cancelationToken),
                               GetPayscaleItemsList(_clientIdentifier, cancelationToken),
                               GetMovementTypeList(cancelationToken),
                               GetAccumulatorsList(cancelationToken),
                               GetTravelPay(cancelationToken),
                               GetAccountCurrency(cancelationToken),
                               GetConfigurableStatusesList(cancelationToken),
                               GetAllotmentFileOption(cancelationToken),
                               InitialiseGlobalSettings(cancelationToken)
                               );
            InitialiseLookup();

            // A blank or whitespace identifier means add mode. A fresh active client is created
            // with earning/deduction and split-portage defaults on, and every configurable status
            // is preselected.
            if (string.IsNullOrWhiteSpace(_clientIdentifier))
            {
                Title = Description = "Add Client Details";
                ClientDetails = new ClientSetUpDetailViewModel(new ClientSetUpDetail(), NavigationContext, false, false)
                {
                    IsActive = true
                };
                ConfigurableStatusList.ToList().ForEach(x => { x.IsSelected = true; });
                ClientDetails.IsCliEarningDeduction = true;
                ClientDetails.IsSignOnSignOffDateVisible = false;
                //Added default checked for CR-267
                ClientDetails.CanSplitPortageByCategory = true;
            }
            else if (!string.IsNullOrWhiteSpace(_clientIdentifier))
            {
                // In edit mode the client is loaded only after the lookups. If this call leaves
                // ClientDetails or its Entity null, the whole reconciliation block below is
                // skipped.
                Title = Description = "Edit Client Details";
                await GetClientDetailById(_clientIdentifier, isClientHasMultipleVessel, cancelationToken);
            }

            if (ClientDetails != null && ClientDetails.Entity != null)
            {
                if (ClientDetails.Entity.ClientPayScaleItems != null && ClientDetails.Entity.ClientPayScaleItems.Any() &&
                                        _selectedPayscaleItems != null && _selectedPayscaleItems.Any())
                {
                    // Each saved pay scale item is matched to a loaded item by PayScaleItemId ==
                    // PsnId, and its approval flags and mapping id are copied across. For example,
                    // a saved item "X" with IsRequiredOnBoard null marks the loaded item "X" as
                    // selected with IsRequiredOnBoard false. Saved items with a blank id never
                    // match.
                    ClientDetails.Entity.ClientPayScaleItems.ForEach(x =>
                    {
                        PayScaleItemDetailViewModel selectedPayscaleItem = _selectedPayscaleItems.FirstOrDefault(y => !string.IsNullOrWhiteSpace(x.PayScaleItemId) && x.PayScaleItemId.Equals(y.PsnId));
                        if (selectedPayscaleItem != null)
                        {
                            PayScaleItemDetailViewModel config = _selectedPayscaleItems.FirstOrDefault(y => x.PayScaleItemId.Equals(y.PsnId));
                            config.IsOnLoad = true;
                            config.IsOfficeApprovalRequired = x.IsOfficeApprovalRequired.GetValueOrDefault();
                            config.IsRequiredOnBoard = x.IsRequiredOnBoard.GetValueOrDefault();
                            config.ClientPayScaleMappingId = x.ClientPayScaleMappingId;
                            config.IsPayscaleItemSelected = true;
                        }
                    });
                }

                if (ClientDetails.Entity.ClientMovementsDetail != null && ClientDetails.Entity.ClientMovementsDetail.Any() &&
                                    _selectedMovementList != null && _selectedMovementList.Any())
                {
                    // Saved movements are matched by MovementTypeId, and the loaded entry receives
                    // the selection, the ClientMovementId and the PayRatio. Unmatched saved
                    // movements are ignored.
                    ClientDetails.Entity.ClientMovementsDetail.ForEach(x =>
                    {
                        MovementTypeDetailViewModel selectedMovement = _selectedMovementList.FirstOrDefault(y => !string.IsNullOrWhiteSpace(x.MovementTypeId) && x.MovementTypeId.Equals(y.MovementTypeId));
                        if (selectedMovement != null)
                        {
                            MovementTypeDetailViewModel config = _selectedMovementList.FirstOrDefault(y => x.MovementTypeId.Equals(y.MovementTypeId));
                            config.IsSelected = true;
                            config.ClientMovementId = x.ClientMovementId;
                            config.PayRatio = x.PayRatio;
                        }
                    });
                    // SetStartMarkDirty is called after the saved values are copied in, so it sees
                    // the loaded state rather than the lookup defaults.
                    _selectedMovementList.ToList().ForEach(x => x.SetStartMarkDirty());
                }

                if (ClientDetails.Entity is not null &&ClientDetails.Entity.AccumulatorList is not null && ClientDetails.Entity.AccumulatorList.Any())
                {
                    // The client's accumulators are kept as _originalSourceAccumulatorList. Two
                    // further independent copies are built from it: the second keeps only entries
                    // that are not cancelled, and only that second copy is used below.
                    _originalSourceAccumulatorList = new ObservableCollection<ClientAccumulatorMappingDetailViewModel>(ClientDetails.Entity.AccumulatorList.Select(x => new ClientAccumulatorMappingDetailViewModel
                                                                                                    (
                                                                                                        new ClientAccumulatorMappingDetail()
                                                                                                        {
                                                                                                            PsnId = x.PsnId,
                                                                                                            PSNName = x.PSNName,
                                                                                                            IsCancelled = x.IsCancelled
                                                                                                        }
                                                                                                    ,
                                                                                                        NavigationContext
                                                                                                    )));
                    var destinationAccumulatorList = new SpecialisedObservableCollection<ClientAccumulatorMappingDetailViewModel>(_originalSourceAccumulatorList.Select(x => new ClientAccumulatorMappingDetailViewModel
                                                                                                    (
                                                                                                        new ClientAccumulatorMappingDetail()
                                                                                                        {
                                                                                                            PsnId = x.PsnId,
                                                                                                            PSNName = x.PSNName,
                                                                                                            PcaId = x.PcaId,
                                                                                                            IsCancelled = x.IsCancelled
                                                                                                        }
                                                                                                    ,
                                                                                                        NavigationContext
                                                                                                    )));
                    var selectedExistingAccumulatorList = new SpecialisedObservableCollection<ClientAccumulatorMappingDetailViewModel>
                        (destinationAccumulatorList.Select(x => new ClientAccumulatorMappingDetailViewModel
                                        (
                                            new ClientAccumulatorMappingDetail()
                                            {
                                                PsnId = x.PsnId,
                                                PSNName = x.PSNName,
                                                PcaId = x.PcaId,
                                                IsCancelled = x.IsCancelled
                                            }
                                        ,
                                            NavigationContext
                                        )).Where(y => y.IsCancelled == false));

                    // Source accumulators are matched by PSNName, not by id. For example, with
                    // saved entries A (cancelled) and B (active), only source items named B become
                    // selected, and every source item sharing that name is marked.
                    if(AccumulatorSourceList != null && AccumulatorSourceList.Any() && selectedExistingAccumulatorList != null && selectedExistingAccumulatorList.Any()) {
                        foreach (var selectedItem in selectedExistingAccumulatorList)
                        {
                            AccumulatorSourceList.Where(pd => pd.Entity.PSNName == selectedItem.PSNName).ToList().ForEach(y => y.IsSelected = true);
                        }
                    }
                }

                if (ClientDetails != null && ClientDetails.Entity != null)
                {
                    // With saved statuses, only those whose Identifier appears among the PAL_ID
                    // values are marked selected; no status is deselected here. A client with no
                    // saved statuses gets every status selected, as in add mode.
                    if (ClientDetails.Entity.ClientConfigurableStatuses != null && ClientDetails.Entity.ClientConfigurableStatuses.Any())
                    {
                        List<string> excludedStatues = ClientDetails.Entity.ClientConfigurableStatuses.Select(x => x.PAL_ID).ToList();
                        if (excludedStatues is not null)
                        {
                            ConfigurableStatusList.Where(x => excludedStatues.Contains(x.Identifier)).ToList().ForEach(x => { x.IsSelected = true; });
                        }

                    }
                    else
                    {
                        ConfigurableStatusList.ToList().ForEach(x => { x.IsSelected = true; });
                    }

                }

                // The account lookup is set up only for a client that already has an identifier.
                if (!string.IsNullOrWhiteSpace(ClientDetails.ClientIdentifier))
                {
                    SetupAccountLookup();
                }
                // Handlers are attached after all loaded values have been applied, so the
                // assignments above do not reach these handlers through these subscriptions.
                ClientDetails.SaveExecuted += ClientDetails_SaveExecuted;
                ClientDetails.PropertyChanged += ClientDetails_PropertyChanged;
                ClientDetails.TimesheetSelectionChanged += ClientDetails_TimesheetSelectionChanged;
                ClientDetails.IncludeOBAndTransitSelectionChanged += ClientDetails_IncludeOBAndTransitSelectionChanged;
                ClientDetails.OnEnableDirectCrewEmploymentChanged += EnableDirectCrewEmploymentChanged;
                ClientDetails.SetStartMarkDirty();
            }

            // These lists and their selection callbacks are created only once. Later
            // initialisations reuse the existing instances together with the callbacks already set
            // on them.
            if (PermitAdjustmentsList == null)
            {
                PermitAdjustmentsList = new SpecialisedObservableCollection<PayScaleItemDetailViewModel>(NavigationContext);
                PermitAdjustmentsList.OnSelectedItemsChanged = PermitAdjustmentsListOnSelectedItemsChanged;
            }

            if (AllowMovementTypeList == null)
            {
                AllowMovementTypeList = new SpecialisedObservableCollection<MovementTypeDetailViewModel>(NavigationContext);
                AllowMovementTypeList.OnSelectedItemsChanged = AllowMovementTypeListOnSelectedItemsChanged;
            }

            // Each loaded pay scale item gets a change handler and a fresh start mark. This
            // happens after reconciliation, so the marks reflect the client's saved selections.
            if (_selectedPayscaleItems != null && _selectedPayscaleItems.Any())
            {
                _selectedPayscaleItems.ToList().ForEach(x =>
                {
                    x.PropertyChanged += PayscaleItem_PropertyChanged;
                    x.SetStartMarkDirty();
                });
            }

            if (_selectedMovementList != null && _selectedMovementList.Any())
            {
                _selectedMovementList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += MovementType_PropertyChanged;
                    x.SetStartMarkDirty();
                });
            }

            if (_selectedAccumulators != null && _selectedAccumulators.Any())
            {
                _selectedAccumulators.ToList().ForEach(x =>
                {
                    x.PropertyChanged += SelectedAccumulators_PropertyChanged;
                    x.SetStartMarkDirty();
                });
            }

            // Filtering runs after selections and handlers are in place, because it works from the
            // lists prepared above.
            FilterPermitPayscaleItems();
            FilterAllowMovementList();

            if (!string.IsNullOrWhiteSpace(ClientDetails.VesselMasterEmail))
            {
                CCRecipientsList = new ObservableCollection<string>(ClientDetails.VesselMasterEmail.Split(',').ToList());
            }

            // Timesheet clients take precedence: when both timesheet and earning/deduction are
            // set, only this branch runs. It deselects the on-board transactions status, disables
            // that option and enables extra crew in summary instead of in portage.
            if (ClientDetails != null && ClientDetails.IsCliTimesheet == true)
            {
                if (ConfigurableStatusList != null)
                {
                    ConfigurableStatusList.Where(x => x.Identifier == EnumsHelper.GetKeyValue(PayrollStatus.OnBoardTransactions)).FirstOrDefault().IsSelected = false;

                    IsOnboardTransactionsDisabled = true;

                    //Added as per  1-195683573
                    IsExtraCrewInPortageEnabled = false;
                    IsExtraCrewInSummaryEnabled = true;
                }
            }
            else if (ClientDetails != null && ClientDetails.IsCliEarningDeduction == true)
            {
                IsExtraCrewInSummaryEnabled = false;
                IsExtraCrewInPortageEnabled = true;
            }

            if (ClientDetails != null && ClientDetails.IncludeOBandTransit == true)
            {
                // Including on-board and transit disables the allowed movement list, and the
                // change handler is then run once by hand. This is needed because the handler
                // attached above is not triggered by the initial value.
                IsAllowMovementListEnabled = false;
                OnIncludeOBAndTransitSelectionChanged();
            }

            // Multiple vessels can be added only when _isAllowMultiVesselProcessing is set and the
            // client does not include all crew; every other case, including a null client, turns
            // the option off.
            if (_isAllowMultiVesselProcessing && ClientDetails is not null && !ClientDetails.IncludeAllCrew)
            {
                CanUserAddMultipleVessel = true;
            }
            else
            {
                CanUserAddMultipleVessel = false;
            }

            // Cleared last, so any code checking _isInitialLoad treats everything done above as
            // part of the initial load.
            _isInitialLoad = false;


        }

    }
}
