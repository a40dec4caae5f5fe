/*
 * Backs the add/edit client setup screen: it keeps selection flags on the pay scale and movement
 * type lists in step with the view's selection, builds the comma-joined vessel master e-mail from
 * entered addresses, and loads client, vessel, chart header, currency, travel pay and activity
 * schedule data from the gross payroll and accounts services. Each load shows a busy indicator,
 * swallows OperationCanceledException and, when that happens, leaves its result null or unchanged.
 * Several loads release the base class's current cancellation token before creating a new one, so
 * they share that single token slot. Property-change handlers route into RaiseCommandChanges so
 * the save command re-evaluates whether it can run. After a save the screen closes and broadcasts
 * the client identifier, and on close every dirty flag is cleared before Cleanup runs.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    #region Using Namespaces
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.Framework.Common.Model.Accounts;
    #endregion

    public partial class AddEditClientSetupNavigationViewModel : BaseNavigationViewModel
    {
        #region private methods

        /// <summary>
        /// Permit Adjustments List OnSelected Items Changed
        /// </summary>
        private void PermitAdjustmentsListOnSelectedItemsChanged()
        {
            // Does nothing unless both the list and its SelectedItems exist, so the item flags
            // keep their previous values.
            if (PermitAdjustmentsList != null && PermitAdjustmentsList.SelectedItems != null)
            {
                // Copies the view's current selection, then sets IsPayscaleItemSelected on every
                // list item by matching PsnId rather than by reference. For example, with items
                // whose PsnId values are 1, 2 and 3 and a selection holding only 2, item 2 ends
                // true and items 1 and 3 are set false.
                var _selectedItems = new SpecialisedObservableCollection<PayScaleItemDetailViewModel>(NavigationContext);
                _selectedItems.AddRange(PermitAdjustmentsList.SelectedItems);
                PermitAdjustmentsList.ToList().ForEach(x => x.IsPayscaleItemSelected = _selectedItems.Any(y => y.PsnId == x.PsnId));

            }
        }

        /// <summary>
        /// Allow Movement Type List OnSelected Items Changed
        /// </summary>
        private void AllowMovementTypeListOnSelectedItemsChanged()
        {
            if (AllowMovementTypeList != null && AllowMovementTypeList.SelectedItems != null)
            {
                var _selectedItems = new SpecialisedObservableCollection<MovementTypeDetailViewModel>(NavigationContext);
                _selectedItems.AddRange(AllowMovementTypeList.SelectedItems);
                // Same matching as the pay scale list, keyed on MovementTypeId. Every item gets an
                // explicit true or false, so items dropped from the selection are unflagged.
                AllowMovementTypeList.ToList().ForEach(x =>
                {
                    var entityName = _selectedItems.Any(y => y.MovementTypeId == x.MovementTypeId);
                    if (entityName)
                    {
                        x.IsSelected = true;
                    }
                    else
                    {
                        x.IsSelected = false;
                    }
                });
            }            
        }

        /// <summary>        
        /// Method to call rise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The save command may not be created yet, so it is refreshed only when present. The
            // base call then refreshes the base class's own commands.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// For Email address
        /// </summary>
        private void OnEmailAddressChanged()
        {
            //try to validate
            this.Validate();

            //If the entered emailId is valid
            if (!string.IsNullOrWhiteSpace(EnterEmailAddress) && _emailRegex.IsMatch(EnterEmailAddress.Trim()))
            {
                //address is valid          
                if (!string.IsNullOrWhiteSpace(EnterEmailAddress))
                {
                    // The recipient list is created on first use, and the trimmed address is
                    // appended. The same address entered twice appears twice.
                    if (CCRecipientsList == null)
                    {
                        CCRecipientsList = new ObservableCollection<string>();
                        CCRecipientsList.Add(EnterEmailAddress.Trim());
                    }
                    else
                    {
                        CCRecipientsList.Add(EnterEmailAddress.Trim());
                    }

                    // Clearing the backing field and then raising the change notification empties
                    // the input box in the view, ready for the next address.
                    _enterEmailAddress = null;
                    RaisePropertyChanged(() => EnterEmailAddress);
                }

            }

            //set from the control
            if (ClientDetails != null)
            {
                ClientDetails.VesselMasterEmail = CCRecipientsList != null && CCRecipientsList.Any()
                    ? string.Join(",", CCRecipientsList)
                    : "";

                CountOfChars = ClientDetails.VesselMasterEmail == null ? 0 : ClientDetails.VesselMasterEmail.Length;
            }
        }

        /// <summary>
        /// Setup AccountLookup
        /// </summary>
        private void SetupAccountLookup()
        {
            // Seeds both lookups with single items built from ClientDetails, so an existing
            // client's company and vessel show as already chosen. ClientDetails is dereferenced
            // without a null check, so it must be loaded first.
            if (CompanyLookup != null)
            {
                CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                {
                    CompanyId = ClientDetails.CompanyId,
                    CompanyName = ClientDetails.CompanyName
                }, NavigationContext);
            }
            if (VesselLookupControl != null)
            {
                // The vessel item's VesselName is filled from AccountingCompanyName, together with
                // AccountingCompanyId, not from a vessel record.
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Vessel.VesselDetails()
                {
                    VesselName = ClientDetails.AccountingCompanyName,
                    AccountingCompanyId = ClientDetails.AccountingCompanyId
                }, NavigationContext), NavigationContext);
            }

        }

        /// <summary>
        /// Get Activity Schedule
        /// </summary>
        private void GetActivitySchedule()
        {
            // Starts the load only when the chosen template has a non-blank Identifier. The
            // returned task is discarded, so this method returns before the details arrive.
            if (SelectedActivityScheduleTemplate != null && !string.IsNullOrWhiteSpace(SelectedActivityScheduleTemplate.Identifier))
            {
                _ = GetActivityScheduleDetails();
            }
        }

        /// <summary>
        /// Get Activity Schedule Details
        /// </summary>
        /// <returns></returns>
        private async Task GetActivityScheduleDetails()
        {
            // The old collection is cleaned up and replaced by a new one, and the busy indicator
            // is placed on the list itself rather than on the view model.
            if (ActivityDetailsList != null)
            {
                ActivityDetailsList.Cleanup();
                ActivityDetailsList = null;
            }
            ActivityDetailsList = new SpecialisedObservableCollection<ScheduleActivitiesDetail>();
            ActivityDetailsList.AddIsBusy();

            List<ScheduleActivitiesDetail> response = null;

            try
            {
                // Releasing the previous token before creating a new one means this request and
                // the other loads that do the same share one token slot.
                base.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();

                response = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetScheduleActivitiesDetail(SelectedActivityScheduleTemplate.Identifier, token);
            }
            catch (OperationCanceledException)
            {
                // Nothing to do here
            }
            finally
            {
                ActivityDetailsList.RemoveIsBusy();
            }

            // After a cancellation or an empty reply, the freshly created list simply stays empty.
            if (response != null && response.Any())
            {
                ActivityDetailsList.AddRange(response);
            }
        }

        /// <summary>
        /// ClearSelection
        /// </summary>
        private void ClearSelection()
        {
            // Only resets the IsPayscaleItemSelected flag. The tracked items themselves stay in
            // the collection.
            if (_selectedPayscaleItems != null && _selectedPayscaleItems.Any())
            {
                _selectedPayscaleItems.ToList().ForEach(x => x.IsPayscaleItemSelected = false);
            }
        }

        /// <summary>
        /// MovementType_PropertyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventOccurred"></param>
        private void MovementType_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            // These PropertyChanged handlers all funnel into RaiseCommandChanges, so any edit to a
            // movement type, accumulator, pay scale item or the client details re-evaluates the
            // save command's CanExecute.
            RaiseCommandChanges();
        }

        /// <summary>
        /// SelectedAccumulators_PropertyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedAccumulators_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// PayscaleItem_PropertyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventOccurred"></param>
        private void PayscaleItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Get Vessel Account Info
        /// </summary>
        /// <param name="selectedVessel"></param>
        /// <returns></returns>
        private async Task GetVesselAccountInfo(VesselLookupWrapper selectedVessel)
        {
            // Replaces the shared token before the request. selectedVessel and its Entity must be
            // non-null, because VesselManagementId is read without a check.
            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();

            VesselManagementDetailForClient accountDetails = null;

            AddIsBusy();
            try
            {
                accountDetails = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetVesselDetailForClientSetup(selectedVessel.Entity.VesselManagementId, token);
            }
            catch (OperationCanceledException) { /* Nothing to do here  */ }
            finally
            {
                RemoveIsBusy();
            }

            if (accountDetails != null)
            {
                // The messages accumulate. For example, a vessel with a blank CompanyId and an
                // accounting company but no ChartHeaderId produces the owner-details line, a
                // newline, then the incomplete-account line in one alert.
                string missingDetailMessage = null;
                
                if (string.IsNullOrWhiteSpace(accountDetails.CompanyId))
                {
                    missingDetailMessage = "To update the owner details kindly visit vessel details screen.";
                }

                // An incomplete-account warning is raised only when an accounting company exists
                // but its chart header is blank. A vessel without an accounting company skips this
                // check.
                if (!string.IsNullOrWhiteSpace(accountDetails.AccountingCompanyId) && string.IsNullOrWhiteSpace(accountDetails.ChartHeaderId))
                    missingDetailMessage = string.IsNullOrWhiteSpace(missingDetailMessage) ?
                            "Selected vessel has incomplete account information." : missingDetailMessage + "\nSelected vessel has incomplete account information.";

                if (!string.IsNullOrWhiteSpace(missingDetailMessage))
                {
                    base.VMService.DialogService.Alert(missingDetailMessage);
                }

                // The currency is copied from CoyCurrency even when an alert was just shown.
                if (ClientDetails != null)
                {
                    ClientDetails.CurrencyId = accountDetails.CoyCurrency;
                }

            }
            else
            {
                // A null reply, including the one left by a cancelled request, marks the client as
                // having no accounting company, disables the onboard vessel flag, alerts the user
                // and clears the currency.
                IsClientWithoutAccountingCompany = true;
                IsEnableOnboardVesselFlag = false;

                base.VMService.DialogService.Alert("Selected vessel has incomplete vessel information.");

                if (ClientDetails != null)
                {
                    ClientDetails.CurrencyId = null;
                }
            }
        }

        /// <summary>
        /// Get Chart Header For Accouting Company
        /// </summary>
        /// <param name="coyId"></param>
        /// <returns></returns>
        private async Task GetChartHeaderForAccoutingCompany(string coyId)
        {
            Lookup chartHeaderDetails = null;
            // Skipped when there is no client or the company id is blank. In that case the
            // existing chart header values on ClientDetails are kept.
            if (ClientDetails != null && !string.IsNullOrWhiteSpace(coyId))
            {
                base.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    chartHeaderDetails = await base.VMService.DataService.AccountsServiceCoreAPI.GetChartHeaderForAccCompany(new GetChartHeaderForAccCompanyRequest()
                    {
                        AccountingCompanyId = coyId,
                    }, token);
                }
                catch (OperationCanceledException) { /* Nothing to do here  */ }
                finally
                {
                    RemoveIsBusy();
                }

                // Both chart header fields are overwritten only when a header came back. A
                // cancelled or empty reply leaves the previous ones in place.
                if (chartHeaderDetails != null)
                {
                    ClientDetails.ChartHeaderId = chartHeaderDetails.Identifier;
                    ClientDetails.ChartHeaderDescription = chartHeaderDetails.Description;
                }
            }
        }

        /// <summary>
        /// Get currencies from accounts database
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetAccountCurrency(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The lookup is fetched only while _currencyList is null. A null service reply
                // leaves CurrencyList unassigned.
                if (_currencyList == null)
                {
                    List<Lookup> localCurrencyList = await base.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                    if (localCurrencyList != null)
                    {
                        // Each description is prefixed with its identifier. For example,
                        // Identifier "USD" with Description "US Dollar" becomes "USD - US Dollar".
                        CurrencyList = new List<Lookup>(localCurrencyList.Select(item => new Lookup { Identifier = item.Identifier, Description = $"{item.Identifier} - {item.Description}" }));
                    }
                }
            }
            catch (OperationCanceledException) { /* Nothing to do here  */ }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// ClientDetails_SaveExecuted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventOccurred"></param>
        private void ClientDetails_SaveExecuted(object sender, Common.Events.EventArgs<bool> eventOccurred)
        {
            // A blank or missing client identifier is sent as null. The screen is closed first,
            // and the message then goes out under the "ClientAddEdit" token, so only recipients
            // registered with that token receive it.
            var result = new ClientSetUpDetail() { ClientIdentifier = ClientDetails != null && !string.IsNullOrWhiteSpace(ClientDetails.ClientIdentifier) ? ClientDetails.ClientIdentifier : null };
            CloseAfterSave();
            //Message passing
            Messenger.Default.Send(result, "ClientAddEdit");
        }

        /// <summary>
        /// AddEditClientSetupNavigationViewModel_Closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventOccurred"></param>
        private void AddEditClientSetupNavigationViewModel_Closed(object sender, EventArgs eventOccurred)
        {
            // Dirty flags are cleared before Cleanup so the close proceeds without the view model
            // still being reported as having unsaved changes.
            ClearAllIsDirty();
            this.Cleanup();
        }

        /// <summary>
        /// ClearAllIsDirty
        /// </summary>
        private void ClearAllIsDirty()
        {
            // The parent navigation context is cleared as well as this one.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();

                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            // The cached selection collections are cleared item by item. Empty or null collections
            // are skipped.
            if (_selectedPayscaleItems != null && _selectedPayscaleItems.Any())
            {
                _selectedPayscaleItems.ToList().ForEach(x => x.ClearIsDirty());
            }

            if (_selectedMovementList != null && _selectedMovementList.Any())
            {
                _selectedMovementList.ToList().ForEach(x => x.ClearIsDirty());
            }

            if (_selectedAccumulators != null && _selectedAccumulators.Any())
            {
                _selectedAccumulators.ToList().ForEach(x => x.ClearIsDirty());
            }

            if (ClientDetails != null)
            {
                ClientDetails.ClearIsDirty();
            }

            // For these lists both every item and the list object itself carry a dirty flag, and
            // each is cleared.
            if (PermitAdjustmentsList != null && PermitAdjustmentsList.Any())
            {
                PermitAdjustmentsList.ToList().ForEach(x => x.ClearIsDirty());
                PermitAdjustmentsList.ClearIsDirty();
            }

            if (AllowMovementTypeList != null && AllowMovementTypeList.Any())
            {
                AllowMovementTypeList.ToList().ForEach(x => x.ClearIsDirty());
                AllowMovementTypeList.ClearIsDirty();
            }

            if (AllowMovementTypeList != null && AllowMovementTypeList.Any())
            {
                AllowMovementTypeList.ToList().ForEach(x => x.ClearIsDirty());
                AllowMovementTypeList.ClearIsDirty();
            }

            // The lookups track their own dirty state separately from ClientDetails.
            if (CompanyLookup != null)
            {
                CompanyLookup.ClearIsDirty();
            }

            if (VesselLookupControl != null)
            {
                VesselLookupControl.ClearIsDirty();
            }

            if (ConfigurableStatusList != null && ConfigurableStatusList.Any())
            {
                ConfigurableStatusList.ToList().ForEach(x => x.ClearIsDirty());
                ConfigurableStatusList.ClearIsDirty();
            }

            // The base view model's own flag is cleared last, after every child.
            base.ClearIsDirty();
        }

        /// <summary>
        /// ClientDetails_PropertyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventOccurred"></param>
        private void ClientDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Get Client Detail By Id
        /// </summary>
        /// <param name="clientIdentifier"></param>
        /// <param name="isClientHasMultipleVessel"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetClientDetailById(string clientIdentifier, bool isClientHasMultipleVessel, CancellationToken token)
        {
            ClientSetUpDetail result = null;

            AddIsBusy();
            try
            {
                // The caller supplies the token, so this load does not replace the shared one.
                result = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetClientSetUpDetail(clientIdentifier, token);
            }
            catch (OperationCanceledException) { /* Nothing to do here  */ }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // A successful load replaces ClientDetails with a new view model. MutipleVessel is
                // taken from the reply, while isClientHasMultipleVessel is passed to the
                // constructor separately. A null or cancelled reply leaves the current
                // ClientDetails untouched.
                ClientDetails = new ClientSetUpDetailViewModel(result, NavigationContext, false, isClientHasMultipleVessel)
                {
                    MutipleVessel = result.IsMutipleVessel
                };
            }
        }

        /// <summary>
        /// Method to get TravelPay
        /// </summary>
        private async Task GetTravelPay(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Assigned directly from the reply. After a cancellation TravelPayList keeps its
                // previous value.
                TravelPayList = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetTravelPayLookupList(token);
            }
            catch (OperationCanceledException) { /* Nothing to do here  */ }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Filter to get all selected items in move type set on the view on load
        /// </summary>
        private void FilterAllowMovementList()
        {
            // Rebuilds the visible movement types. When ShowAllMovementFlag is set, every entry of
            // _selectedMovementList is shown, checked ones first and then by description, so A
            // unchecked, B checked and C checked display as B, C, A. When the flag is off, only
            // the items checked before the rebuild are shown.
            if (AllowMovementTypeList != null)
            {
                var selectedData = new SpecialisedObservableCollection<MovementTypeDetailViewModel>(NavigationContext);
                // The checked items must be snapshotted before Clear, because the list is emptied
                // on the next line.
                selectedData.AddRange(AllowMovementTypeList.Where(x => x.IsSelected));

                AllowMovementTypeList.Clear();
                if (ShowAllMovementFlag)
                {
                    AllowMovementTypeList.AddRange(_selectedMovementList.OrderByDescending(x => x.IsSelected).ThenBy(y => y.MovementTypeDescription).ToList());

                    // On the first load the selection comes from the IsSelected flags in
                    // _selectedMovementList and is also pushed into SelectedItems. After that the
                    // pre-rebuild snapshot is used, and the first-load flag is switched off so
                    // this happens once.
                    if (_isMovementTypeInitialLoad)
                    {
                        AllowMovementTypeList.MarkSelectedItems(new ObservableCollection<MovementTypeDetailViewModel>(_selectedMovementList.Where(x => x.IsSelected)));
                        AllowMovementTypeList.TypeCastSelectedItems(_selectedMovementList.Where(x => x.IsSelected));
                        _isMovementTypeInitialLoad = false;
                    }
                    else
                    {
                        AllowMovementTypeList.MarkSelectedItems(selectedData);
                    }

                    AllowMovementTypeList.Refresh();
                }
                else
                {
                    if (selectedData.Any())
                    {
                        AllowMovementTypeList.AddRange(selectedData);
                        AllowMovementTypeList.MarkSelectedItems(selectedData);
                    }

                    AllowMovementTypeList.Refresh();
                }

                // OnSelected runs after every rebuild, whichever branch was taken.
                OnSelected();
            }
        }
        #endregion
    }
}
