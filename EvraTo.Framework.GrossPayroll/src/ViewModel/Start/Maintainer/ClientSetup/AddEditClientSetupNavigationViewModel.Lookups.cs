/*
 * Holds the client setup screen's save step, its company and vessel lookups, and the async loaders
 * that fill its combo boxes and lists from the gross payroll core API. Saving first asks the API
 * whether the current client setup may be saved, and calls ClientDetails.Save only when that check
 * returns true. Each loader wraps one API call in AddIsBusy/RemoveIsBusy, ignores cancellation,
 * and stores the result in a property or backing field. The accumulator methods keep
 * SelectedAccumulators in step with the ticked entries of AccumulatorSourceList. The
 * configurable-status and movement-type handlers update dirty flags, select-all state and command
 * state, with _isInitialLoad suppressing dirty marking.
 */
#region using statements

using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Interface;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

#endregion using statements

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public partial class AddEditClientSetupNavigationViewModel : BaseNavigationViewModel
    {
        #region Save Actions

        /// <summary>
        /// VDMA-6052: Save Action
        /// </summary>
        /// <returns></returns>
        private async Task SaveAsync()
        {
            // The token from any earlier operation is released before a fresh one is created for
            // this save check.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Stays false if the check is cancelled, so a cancelled check skips the save entirely.
            var canSaveSetup = false;
            AddIsBusy();
            // Only OperationCanceledException is swallowed here; any other error from the check
            // leaves the method, after finally has removed the busy marker.
            try
            {
                //Added to check conditions with existing messages first
                canSaveSetup = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckCanSaveClientSetup(ClientDetails.Entity, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }

            // -- On success save
            if (canSaveSetup)
            {
                // Busy is raised again as a separate span because the first span was already
                // closed in the finally above.
                AddIsBusy();
                // Any exception from Save still passes out of this method, but the busy marker is
                // removed on that path too.
                try
                { await ClientDetails.Save(); }
                finally
                { RemoveIsBusy(); }
            }
        }
        #endregion Save Actions

        /// <summary>
        /// Initialise Lookups
        /// </summary>
        private void InitialiseLookup()
        {
            // Company Lookup
            CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Client }, ShowCredit = true }, CompanyLookup_SelectedItemChanged);

            // Vessel Lookup
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, new VesselLookupParameter() { IsVesselsCurrentlyInManagement = false, AvoidCoyIdCheck = true });
        }

        /// <summary>
        /// Company Lookup Action
        /// </summary>
        /// <param name="selectedItem"></param>
        private void CompanyLookup_SelectedItemChanged(EvraTo.Framework.Common.ViewModel.BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // The lookup can fire before ClientDetails exists; the selection is then ignored.
            if (ClientDetails != null)
            {
                // Clearing the lookup, whether by a null item or an item without an entity, sets
                // CompanyId to null rather than keeping the previous company.
                ClientDetails.CompanyId = (selectedItem?.Entity != null) ? selectedItem.Entity.CompanyId : null;
            }
        }

        /// <summary>
        /// Vessel Lookup Action
        /// </summary>
        /// <param name="selectedVessel"></param>
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (ClientDetails != null)
            {
                // The accounting company comes from the selected vessel's entity, or is null when
                // no vessel is selected.
                var accCompanyId = (selectedVessel?.Entity != null) ? selectedVessel?.Entity.AccountingCompanyId : null;
                ClientDetails.AccountingCompanyId = accCompanyId;

                // An empty or whitespace accounting company clears both chart header fields, so
                // they cannot keep values from an earlier vessel.
                if (string.IsNullOrWhiteSpace(accCompanyId))
                {
                    ClientDetails.ChartHeaderId = null;
                    ClientDetails.ChartHeaderDescription = null;
                }
                else
                {
                    // Called without await: this handler returns while the chart header lookup may
                    // still be running, so the chart fields on ClientDetails change later.
                    var taskGetDetails = GetChartHeaderForAccoutingCompany(accCompanyId);
                }

                // Vessel account information is requested only when no currency is set yet, so a
                // currency already on the client setup is not touched by this handler.
                if (string.IsNullOrWhiteSpace(ClientDetails.CurrencyId) && selectedVessel?.Entity != null)
                {
                    var taskGetAccInfo = GetVesselAccountInfo(selectedVessel.Entity);
                }
            }             
        }

        /// <summary>
        /// Get movement type list to be used in the accessor
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetMovementTypeList(CancellationToken token)
        {
            // Stays null when the call is cancelled, which leaves _selectedMovementList as it was.
            List<MovementTypeDetail> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetMovementTypes(isActiveOnly: true, token: token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }

            // -- On Success
            if (result != null && result.Any())
            {
                // The list is replaced only when at least one movement type came back; each item
                // gets OnSelected as its callback so ticking it recomputes the select-all state.
                _selectedMovementList = new SpecialisedObservableCollection<MovementTypeDetailViewModel>(NavigationContext, result.Select(x =>
                {
                    // Every loaded movement type starts with a pay ratio of 1.
                    var defaultPayRatio = 1;
                    return new MovementTypeDetailViewModel(x, NavigationContext) { OnSelected = () => OnSelected(), PayRatio = defaultPayRatio };
                }));
            }
        }

        /// <summary>
        /// Get Payscale items to be used in the accesor
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetPayscaleItemsList(string clientId, CancellationToken token)
        {
            List<PayScaleItemDetail> result = null;
            AddIsBusy();
            try
            {
                // A null clientId is sent as an empty string.
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentPayscaleItems(clientId ?? string.Empty, token: token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }

            // -- On Success
            if (result != null && result.Any())
            {
                // As with movement types, an empty or cancelled result keeps the previous
                // _selectedPayscaleItems collection.
                _selectedPayscaleItems = new SpecialisedObservableCollection<PayScaleItemDetailViewModel>(NavigationContext, result.Select(x => new PayScaleItemDetailViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Task to get frequency for the combo box
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetPayFrequencyList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Assigned only when the call completes; cancellation leaves PayFrequencyList
                // unchanged.
                PayFrequencyList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetFrequency(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }
        }

        /// <summary>
        /// get payslip format for payslip format combo
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetPaySlipFormat(CancellationToken token)
        {
            List<Lookup> payslipFormat = null;
            AddIsBusy();
            try
            {
                payslipFormat = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeDefinition(PrlAttributeDefTableName.PAYSLIP_FORMAT, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }

            // This line runs even after cancellation, so a cancelled or empty fetch sets
            // PaySlipFormat to null; otherwise items are sorted by Description, e.g. "Detailed",
            // "Basic" becomes "Basic", "Detailed".
            PaySlipFormat = (payslipFormat != null && payslipFormat.Any()) ? payslipFormat.OrderBy(x => x.Description).ToList() : null;
        }

        /// <summary>
        /// get allotment file options 
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetAllotmentFileOption(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Uses the same attribute-definition call as the payslip format with a different
                // table name; the list is stored unsorted and is left unchanged on cancellation.
                AllotmentFileOptionList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeDefinition(PrlAttributeDefTableName.AllotmentFileOption, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }
        }

        /// <summary>
        /// get period closure list for auto complete text box 
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetPeriodClosureList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The current gross payroll period attribute definitions are what fills the period
                // closure list.
                PeriodClosureList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeDefinition(PrlAttributeDefTableName.CURRENT_GROSS_PAYROLL_PERIOD, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }
        }

        /// <summary>
        /// Task to get portage  template list
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetPortageTemplateList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The template list is stored as returned; cancellation keeps the earlier value.
                PortageTemplateList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPortageTemplate(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }
        }

        /// <summary>
        /// Task to get list for activity scheduler template
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetScheduleTemplate(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Same pattern as the portage templates: assigned on completion, unchanged on
                // cancellation.
                ActivityScheduleTemplateList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetActivityScheduleTemplate(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }
        }

        /// <summary>
        /// Task to get accumulator List
        /// </summary>
        /// <returns></returns>
        private async Task GetAccumulatorsList(CancellationToken token)
        {
            AddIsBusy();
            // Both accumulator kinds are fetched in one search; the enum values are cast to int?
            // to match the PsnType filter list.
            List<int?> payAttributeList = new List<int?>() { (int?)PayScaleNameTypeEnum.ACCUMULATORS, (int?)PayScaleNameTypeEnum.HOURLY_ACCUMULATOR };
            List<PayScaleItemResponse> result = null;

            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayScaleItemsBySearch(new PayScaleItemRequest() { PsnType = payAttributeList }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }

            if (result != null && result.Any())
            {
                // Each pay scale item becomes a dropdown entry whose entity maps PayScaleId to
                // PsnId and Name to PSNName; nothing is rebuilt when the search returns no items.
                AccumulatorSourceList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<ClientAccumulatorMappingDetailViewModel>>(result.Select(x => new MultiSelectDropdownItemViewModel<ClientAccumulatorMappingDetailViewModel>()
                {
                    Entity = new ClientAccumulatorMappingDetailViewModel(new ClientAccumulatorMappingDetail() { PsnId = x.PayScaleId, PSNName = x.Name }, NavigationContext)
                }));
                // Every entry's PropertyChanged is hooked, so any property change on an entry
                // rebuilds SelectedAccumulators through SetAccumulatorSelectedList.
                AccumulatorSourceList.ToList().ForEach(y => y.PropertyChanged += OnAccumulatorListSelectionChanged);
            }
        }

        /// <summary>
        /// Remove Accumulator
        /// </summary>
        /// <param name="payScaleIdentifier"></param>
        private void RemoveAccumulator(string payScaleIdentifier)
        {
            // Nothing happens when the source list is null or empty.
            if (AccumulatorSourceList != null && AccumulatorSourceList.Any())
            {
                // FirstOrDefault is dereferenced directly, so payScaleIdentifier must match the
                // PsnId of an entry; an identifier with no match throws a NullReferenceException
                // here.
                AccumulatorSourceList.Where(x => x.Entity != null && x.Entity.PsnId == payScaleIdentifier).FirstOrDefault().IsSelected = false;
                MakeAccumulatorsDirty();
            }
        }

        /// <summary>
        /// Updates selected accumulators and its IsDirty flag, to be used when adding/removing an accumulator
        /// </summary>
        private void MakeAccumulatorsDirty()
        {
            // Ensures SelectedAccumulators exists before its dirty flag is set, since this can run
            // before any selection has built the collection.
            InitialiseSelectedAccumulators();
            SelectedAccumulators.AddIsDirty();
            // Refreshes command state so commands that depend on the dirty flag see the change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Updates selected accumulators and its IsDirty flag, to be used when selecting an accumulator from dropdown
        /// </summary>
        private void SetSelectedAccumulatedItems()
        {
            // The selected list is rebuilt first so the dirty flag is set on the collection
            // holding the current selection.
            SetAccumulatorSelectedList();
            MakeAccumulatorsDirty();
        }

        /// <summary>
        /// On accumulator list selection change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAccumulatorListSelectionChanged(object sender, PropertyChangedEventArgs e)
        {
            // Dropdown property changes only rebuild the selected list here; marking dirty is left
            // to SetSelectedAccumulatedItems and RemoveAccumulator.
            SetAccumulatorSelectedList();            
        }

        /// <summary>
        /// Set Accumulator Selected List
        /// </summary>
        private void SetAccumulatorSelectedList()
        {
            if (AccumulatorSourceList != null)
            {
                // The count reflects ticked entries, e.g. 2 ticked out of 5 gives 2.
                AccumulatorSourceList.SelectedItemCount = AccumulatorSourceList.Count(x => x.IsSelected);
                InitialiseSelectedAccumulators();
                // The same collection instance is cleared and refilled in source-list order rather
                // than replaced.
                SelectedAccumulators.Clear();
                foreach (var item in AccumulatorSourceList.Where(x => x.IsSelected).Select(x => x.Entity))
                {
                    SelectedAccumulators.Add(item);
                }
            }
        }

        /// <summary>
        /// Initialise Selected Accumulators
        /// </summary>
        private void InitialiseSelectedAccumulators()
        {
            // Created only once; later calls keep the existing collection and its contents.
            if (_selectedAccumulators == null)
            {
                SelectedAccumulators = new SpecialisedObservableCollection<ClientAccumulatorMappingDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Get the list of configurable statuses
        /// </summary>
        public async Task GetConfigurableStatusesList(CancellationToken token)
        {
            List<Lookup> result = null;
            AddIsBusy();

            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollConfigurableStatuses(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }

            // An empty or cancelled result keeps the current status list untouched.
            if (result != null && result.Any())
            {
                // An existing collection is cleared and refilled instead of replaced, so a reload
                // keeps the same instance.
                if (ConfigurableStatusList == null)
                {
                    ConfigurableStatusList = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext);
                }
                else
                {
                    ConfigurableStatusList.Clear();
                }

                // Each status gets ConfigurableStatusList_SelectionChanged as its callback, which
                // handles dirty marking and the PAY_PROCESSED rule.
                ConfigurableStatusList.AddRange(result.Select(x => new LookupViewModel(x, NavigationContext, ConfigurableStatusList_SelectionChanged)).ToList());
            }
        }

        /// <summary>
        /// Configurable Statuses list selection changed
        /// </summary>
        /// <param name="item"></param>
        private void ConfigurableStatusList_SelectionChanged(LookupViewModel item)
        {
            // While _isInitialLoad is set, selection changes neither mark anything dirty nor
            // refresh commands.
            if (!_isInitialLoad)
            {
                // Every status is marked dirty, not just the one that changed.
                ConfigurableStatusList.ToList().ForEach(x => { x.AddIsDirty(); });
                RaiseCommandChanges();
            }
            // Only the PAY_PROCESSED status affects the previous-month-posted option; its enabled
            // state follows the item's selection even during the initial load.
            if (item != null && string.Equals(item.Identifier, PayrollStatus.PAY_PROCESSED.GetKeyValue()))
            {
                IsEnableCheckPreviousMonthPostedFlag = item.IsSelected;

                // VGPAY-2916: If we disable the PAY_PROCESSED option then reset the CheckPreviousMonthPosted flag. It is okay as this option applies only with respect to PAY_PROCESSED.
                if (!_isInitialLoad)
                {
                    ClientDetails.CheckPreviousMonthPosted = item.IsSelected;
                }
            }
        }
        /// <summary>
        /// Select all movement records
        /// </summary>
        private void SelectAllAction()
        {
            if (AllowMovementTypeList != null)
            {
                // The select-all flag is read once and applied to every movement type in a
                // snapshot of the list.
                var isSelectAll = IsSelectAllRecords;
                AllowMovementTypeList.ToList().ToList().ForEach(x => x.IsSelected = isSelectAll);
            }
        }

        /// <summary>
        ///On Action Checkbox selection
        /// </summary>
        private void OnSelected()
        {
            // True only when the list has items and all are selected, e.g. 3 of 4 selected gives
            // false; a null or empty list gives false.
            _isSelectAllRecords = AllowMovementTypeList != null && AllowMovementTypeList.Any() ? AllowMovementTypeList.All(x => x.IsSelected) : false;
            // The backing field was set directly, so the property change is raised here by hand.
            RaisePropertyChanged(() => IsSelectAllRecords);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reads the multi-vessel processing flag from the session's global settings and stores it
        /// in _isAllowMultiVesselProcessing.
        /// </summary>
        private async Task InitialiseGlobalSettings(CancellationToken token)
        {
            GlobalSettings globalSettingsMultiVessel = null;
            AddIsBusy();
            try
            {
                globalSettingsMultiVessel = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }

            // When no settings are returned, or the call is cancelled,
            // _isAllowMultiVesselProcessing keeps its previous value.
            if (globalSettingsMultiVessel != null)
            {
                _isAllowMultiVesselProcessing = globalSettingsMultiVessel.IsAllowMultiVesselProcessing;
            }
        }
    }
}
