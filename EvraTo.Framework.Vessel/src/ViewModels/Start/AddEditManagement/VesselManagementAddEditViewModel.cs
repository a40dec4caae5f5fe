/*
 * A view model for adding or editing one vessel management record, presented as a set of tabs that
 * all work on one shared details object. RefreshAsync reads the navigation parameters, then loads
 * an existing record or creates an empty one. It then builds the tabs and hands each of them that
 * shared object. The save command stays enabled while the shared object or any tab reports unsaved
 * changes. Saving validates every tab, may ask whether to mark relievers as not required, and then
 * saves the shared object. When that save reports success, follow-up work runs: an observer group,
 * mapped fleets, and attachment uploads, after which the view closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VLink;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
    public class VesselManagementAddEditViewModel : BaseNavigationViewModel
    {
        #region Private fields

        /// <summary>
        /// Optional callback taken from the "ActionId" parameter; it is invoked with the saved
        /// management id once the shared object has been saved.
        /// </summary>
        private Action<string> _refreshAfterSave;

        private string _vesselId;
        private string _vesselManagementId;
        private string _parentId;
        /// <summary>
        /// End date as it stood when the record was loaded, before any edits; the reliever
        /// confirmation compares the new end date against it.
        /// </summary>
        private DateTime? _prevEndDate;
        /// <summary>
        /// Month offset read from the first vessel-berth table attribute; it stays 0 if the lookup
        /// returns no rows or is cancelled.
        /// </summary>
        private int _monthRelieverNotRequiredValue;
        /// <summary>
        /// Read once in the constructor; it decides whether the ship-money tab is built and whether
        /// that tab counts toward closing and saving, and saving without it clears
        /// ShipMoneyDetails.
        /// </summary>
        private bool _hasVesselManagementShipMoneyTabPermission;

        private VesselManagementDetailViewModel _detailsTab;
        private VesselManagementServicesViewModel _serviceTab;
        private VesselManagementResponsibilityViewModel _responsibilityTab;
        private VesselManagementAuthorizationViewModel _authorisationTab;
        private VesselOnboardCrewAccountsViewModel _onboardCrewAccountTab;
        private VesselManagementShipMoneyTabViewModel _shipMoneyTab;
        private TabCollectionViewModel _items;
        /// <summary>
        /// Single details object shared by every tab through its Parameter; the save itself goes
        /// through this object.
        /// </summary>
        private VesselManagementDetailsViewModel _sharedObject;
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        public VesselManagementDetailViewModel DetailsTab
        {
            get { return _detailsTab; }
            set { Set(() => DetailsTab, ref _detailsTab, value); }
        }

        public VesselManagementServicesViewModel ServiceTab
        {
            get { return _serviceTab; }
            set { Set(() => ServiceTab, ref _serviceTab, value); }
        }

        public VesselManagementResponsibilityViewModel ResponsibilityTab
        {
            get { return _responsibilityTab; }
            set { Set(() => ResponsibilityTab, ref _responsibilityTab, value); }
        }

        public VesselManagementAuthorizationViewModel AuthorisationTab
        {
            get { return _authorisationTab; }
            set { Set(() => AuthorisationTab, ref _authorisationTab, value); }
        }

        public VesselOnboardCrewAccountsViewModel OnboardCrewAccountTab
        {
            get { return _onboardCrewAccountTab; }
            set { Set(() => OnboardCrewAccountTab, ref _onboardCrewAccountTab, value); }
        }

        public VesselManagementShipMoneyTabViewModel ShipMoneyTab
        {
            get { return _shipMoneyTab; }
            set { Set(() => ShipMoneyTab, ref _shipMoneyTab, value); }
        }

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public VesselManagementDetailsViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Built on first access; RaiseCommandChanges re-queries CanSaveManagementDetail
                // whenever the shared object, the company detail or a tab signals a change.
                // Cleanup nulls the field, so a later access builds a fresh command.
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(SaveMamagementDetails, CanSaveManagementDetail));
            }
        }

        #endregion

        #region Initialize

        public VesselManagementAddEditViewModel() : base("", "")
        {
            _hasVesselManagementShipMoneyTabPermission = VMService.ModuleService.GetSecurityKey("Vessel", "F66004E7-9EEC-4C62-8697-A8F7CB274183").Permission;
        }

        #endregion

        #region Methods

        #region Refresh and RaiseCommandChanged Methods

        /// <summary>
        /// Expects a dictionary with "VesselId", "ManagementId" and "ParentId"; the dictionary
        /// indexer throws if any of these keys is missing, while "ActionId" is optional. Any other
        /// parameter type skips loading, and only the tabs are rebuilt.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var managementParameter = parameter as Dictionary<string, object>;

            // Loaded before anything else so the month offset is ready for the reliever check at
            // save time.
            await GetVesselBerthMonthValue();

            if (managementParameter != null)
            {
                _vesselId = Convert.ToString(managementParameter["VesselId"]);
                _vesselManagementId = Convert.ToString(managementParameter["ManagementId"]);
                _parentId = Convert.ToString(managementParameter["ParentId"]);
                _refreshAfterSave = managementParameter.ContainsKey("ActionId") ? managementParameter["ActionId"] as Action<string> : null;

                // A non-blank management id selects edit mode and a server load; a blank or
                // missing id selects add mode with an empty object tied to the vessel.
                if (!string.IsNullOrWhiteSpace(_vesselManagementId))
                {
                    Title = "Edit Management";
                    await GetManagementDetails();
                }
                else
                {
                    Title = "Add Management";

                    SharedObject = new VesselManagementDetailsViewModel(NavigationContext, false);
                    SharedObject.VesselId = _vesselId;
                }
            }

            if (SharedObject != null)
            {
                // Captured after loading, so it holds the stored end date; for a new record it
                // holds the new object's initial value.
                _prevEndDate = SharedObject.ManagementEndDate;
                // These handlers are removed again in Cleanup; they keep the save command's
                // enabled state current and start the post-save work.
                SharedObject.PropertyChanged += SharedObject_PropertyChanged;
                SharedObject.SaveExecuted += SharedObject_SaveExecuted;

                if (SharedObject.ManagementCompanyDetail != null)
                    SharedObject.ManagementCompanyDetail.PropertyChanged += ManagementCompanyDetail_PropertyChanged;
            }

            // Tabs are created last, so that each receives the SharedObject set above as its
            // Parameter.
            CreateItems();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion

        #region CanClose and Validate Methods

        /// <summary>
        /// True when this view is not busy, or when any one of the listed children exists and is
        /// not busy; the ship-money tab joins the check only with permission.
        /// </summary>
        public override bool CanClose()
        {
            var canClose = !IsBusy || (SharedObject != null && !SharedObject.IsBusy) ||
                   (_detailsTab != null && !_detailsTab.IsBusy) ||
                   (_serviceTab != null && !_serviceTab.IsBusy) ||
                   (_responsibilityTab != null && !_responsibilityTab.IsBusy) ||
                   (_authorisationTab != null && !_authorisationTab.IsBusy);

            if (_hasVesselManagementShipMoneyTabPermission)
                canClose = canClose || (_shipMoneyTab != null && !_shipMoneyTab.IsBusy);

            return canClose;
        }

        /// <summary>
        /// Each tab's Validate sits on the left of the &amp;&amp;, so every tab is validated even
        /// after an earlier one fails; a null SharedObject makes the result false. The
        /// authorisation and ship-money tabs take no part.
        /// </summary>
        public override bool Validate()
        {
            var isValid = SharedObject != null && SharedObject.Validate();

            if (_serviceTab != null)
                isValid = _serviceTab.Validate() && isValid;

            if (_responsibilityTab != null)
                isValid = _responsibilityTab.Validate() && isValid;

            if (_onboardCrewAccountTab != null)
                isValid = _onboardCrewAccountTab.Validate() && isValid;

            if (_detailsTab != null)
                isValid = _detailsTab.Validate() && isValid;

            return isValid;
        }

        #endregion

        #region Events subscription

        /// <summary>
        /// Cancellation is swallowed; the busy counter is released in finally either way.
        /// </summary>
        private async Task GetVesselBerthMonthValue()
        {
            AddIsBusy();

            List<TableAttribute> _vesselBerthValues = null;

            try
            {
                _vesselBerthValues =
                  await VMService.DataService.SSSharedAPI.GetTableAttributesByName(CrewMasterDataTables.VesselBerths.ToString(), GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_vesselBerthValues != null && _vesselBerthValues.Any())
            {
                // Only the first returned row is used; its BitValue is truncated to an int month
                // count.
                _monthRelieverNotRequiredValue = (int)_vesselBerthValues.FirstOrDefault().BitValue;
            }
        }

        /// <summary>
        /// Synchronous event handler that starts the async post-save work without awaiting it, so
        /// control returns to the raiser at once; it acts only when the event data is true.
        /// </summary>
        private void SharedObject_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                if (sender is VesselManagementDetailsViewModel)
                {
                    if (sender != null)
                    {
                        var sender_ = SharedObject_SaveExecutedAsync(sender, eventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only after a successful save. Order: observer group, mapped fleet links, then
        /// attachment uploads, each using the management id now held by the saved object. A
        /// cancellation stops the remaining steps, but the message and close still follow.
        /// </summary>
        private async Task SharedObject_SaveExecutedAsync(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                if (sender is VesselManagementDetailsViewModel)
                {
                    if (sender != null)
                    {
                        AddIsBusy();

                        try
                        {
                            await CreateObserverGroupByVesselsAsync();
                            await SaveOtherModuleAssociationLinksAsync(((VesselManagementDetailsViewModel)sender).VesselManagementId,
                                ((VesselManagementDetailsViewModel)sender).CoyId);
                            await SaveAttachments(((VesselManagementDetailsViewModel)sender).VesselManagementId);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                        
                        // Tells other views of this vessel, under the "UpdateManagementDetailsTab"
                        // token, to refresh their management details.
                        Messenger.Default.Send(_vesselId, "UpdateManagementDetailsTab");
                        CloseAfterSave();
                    }
                }
            }
        }

        /// <summary>
        /// Skipped when the services tab has no mapped services or the id is blank, for example
        /// when the save produced no id.
        /// </summary>
        private async Task SaveOtherModuleAssociationLinksAsync(string vesselManagementId, string coyId)
        {
            if (_serviceTab != null && _serviceTab.MappedServices != null)
            {
                if (!string.IsNullOrWhiteSpace(vesselManagementId))
                {
                    await _serviceTab.MappedServices.SaveMappedFleet(vesselManagementId, coyId);
                }
            }
        }

        /// <summary>
        /// Attachments need the saved management id, which is why this runs only after the save
        /// event rather than before.
        /// </summary>
        private async Task SaveAttachments(string vesselManagementId)
        {
            if (_detailsTab != null)
            {
                if (!string.IsNullOrWhiteSpace(vesselManagementId))
                {
                    AddIsBusy();

                    await _detailsTab.UploadAttachments(_vesselId, vesselManagementId);

                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Only outside the vessel view and only when a vessel id is known; a single-vessel request
        /// is sent and a cancellation is ignored.
        /// </summary>
        private async Task CreateObserverGroupByVesselsAsync()
        {
            if (!IsVesselView && !string.IsNullOrWhiteSpace(_vesselId))
            {
                try
                {
                    await VMService.DataService.VLinkServiceAPI.CreateObserverGroupByVessels(new CreateObserverGroupByVesselsRequest
                    {
                        vesselIds = new List<string> { _vesselId }
                    }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
            }

        }
        private void ManagementCompanyDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private void SharedObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Populate Management

        /// <summary>
        /// Cancels any pending request token and starts a fresh one before loading. A failed or
        /// cancelled load falls back to an empty object for the vessel, so the view can still open.
        /// </summary>
        private async Task GetManagementDetails()
        {
            VesselManagementDetails managementDetail = null;

            AddIsBusy();

            try
            {
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();
                managementDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementDetails(_vesselManagementId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (managementDetail != null)
            {
                SharedObject = new VesselManagementDetailsViewModel(managementDetail, NavigationContext, false);
            }
            else
            {
                SharedObject = new VesselManagementDetailsViewModel(NavigationContext, false);
                SharedObject.VesselId = _vesselId;
            }
        }

        #endregion

        #region Create Tabs

        /// <summary>
        /// Disposes any previous tab collection first, so a repeated refresh does not keep old tabs
        /// alive. Callbacks passed to the tabs route their changes back into RaiseCommandChanges;
        /// the services tab can also refresh the responsibility tab.
        /// </summary>
        private void CreateItems()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            DetailsTab = new VesselManagementDetailViewModel(NavigationContext)
            {
                ExternalChanges = RaiseCommandChanges
            };

            ServiceTab = new VesselManagementServicesViewModel(NavigationContext, RaiseCommandChanges, RefreshResposibilityTabData);

            ResponsibilityTab = new VesselManagementResponsibilityViewModel(NavigationContext, RaiseCommandChanges);

            AuthorisationTab = new VesselManagementAuthorizationViewModel(NavigationContext);

            OnboardCrewAccountTab = new VesselOnboardCrewAccountsViewModel(NavigationContext, RaiseCommandChanges);

            Items = new TabCollectionViewModel(NavigationContext, true,
                _detailsTab, _serviceTab, _responsibilityTab, _authorisationTab, _onboardCrewAccountTab);

            // Without the permission, the ship-money tab is never created and stays null.
            if (_hasVesselManagementShipMoneyTabPermission)
            {
                ShipMoneyTab = new VesselManagementShipMoneyTabViewModel(NavigationContext);
                Items.Add(_shipMoneyTab);
            }

            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    // Every tab gets the same SharedObject. Each tab is selected then deselected,
                    // so any logic tied to selection runs once per tab before the first tab is
                    // left selected.
                    item.Parameter = SharedObject;
                    item.IsSelected = true;
                    item.IsSelected = false;
                }

                Items.First().IsSelected = true;
            }
        }

        private void RefreshResposibilityTabData()
        {
            if (ResponsibilityTab != null)
            {
                ResponsibilityTab.RefreshTabData();
            }
        }

        #endregion

        #region Save Operations

        /// <summary>
        /// Enabled if anything is dirty: the shared object, its company detail, mapped services or
        /// responsibilities (the list or any item), onboard crew accounts or their profile,
        /// attachments, or, with permission, the ship-money tab's context.
        /// </summary>
        private bool CanSaveManagementDetail()
        {
            var canSave = (SharedObject != null && SharedObject.IsDirty)
                        || (SharedObject != null && SharedObject.ManagementCompanyDetail != null && SharedObject.ManagementCompanyDetail.IsDirty)
                        || (_serviceTab != null && _serviceTab.MappedServices != null && (_serviceTab.MappedServices.Any(x => x.IsDirty)
                        || _serviceTab.MappedServices.IsDirty))
                        || (_responsibilityTab != null && _responsibilityTab.MappedResponsibilities != null && (_responsibilityTab.MappedResponsibilities.IsDirty
                        || _responsibilityTab.MappedResponsibilities.Any(x => x.IsDirty)))
                        || (OnboardCrewAccountTab != null && OnboardCrewAccountTab.IsDirty)
                        || (OnboardCrewAccountTab != null && OnboardCrewAccountTab.CrewProfile != null && OnboardCrewAccountTab.CrewProfile.IsDirty)
                        || (_detailsTab != null && (_detailsTab.AreAttachmentsDirty() || _detailsTab.AreLeavingAttachmentsDirty()))
                        ;

            if (_hasVesselManagementShipMoneyTabPermission)
            {
                canSave = canSave || (_shipMoneyTab != null && _shipMoneyTab.NavigationContext != null && _shipMoneyTab.NavigationContext.IsDirty);
            }

            return canSave;
        }

        /// <summary>
        /// Entry point of the save command. After successful validation, the save either goes
        /// through the confirmation dialog or starts directly; an invalid form stops here.
        /// </summary>
        private void SaveMamagementDetails()
        {
            if (Validate())
            {
                if (CanShowRelieverNotRequiredConfirmation())
                {
                    // The dialog does not block; saving continues in OnSaveConfirmationClosed
                    // whatever the answer.
                    VMService.DialogService.Confirm(GetSaveConfirmationDialogParameters());
                }
                else
                {
                    var sender_ = SaveVesselManagement();
                }
            }
        }

        private DialogParameters GetSaveConfirmationDialogParameters()
        {
            return new DialogParameters()
            {
                Content = GetConfirmationContent(),
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Closed = OnSaveConfirmationClosed
            };
        }

        private string GetConfirmationContent()
        {
            string dialogContent = string.Empty;

            if (SharedObject != null && SharedObject.ManagementEndDate != null)
            {
                // Shows the new end date in day, abbreviated month and year form.
                dialogContent += $"The vessel management end date is {SharedObject.ManagementEndDate.Value.ToString("dd MMM yyyy")}.";
            }
            else
            {
                dialogContent += "\"Reliever Not Required\" will be mark against all active berths for this vessel.";
            }

            dialogContent += "\nDo you want to restrict crew planning team to plan crew for this vessel?";

            return dialogContent;
        }

        /// <summary>
        /// Only an explicit Yes (true) sets the reliever flag; No or a dismissed dialog (false or
        /// null) saves with the flag false. The save runs in every case.
        /// </summary>
        private void OnSaveConfirmationClosed(bool? shouldSaveWithRelieverNotRequired)
        {
            if (SharedObject != null)
            {
                SharedObject.IsRelieverNotRequired = shouldSaveWithRelieverNotRequired == true;
            }

            var sender_ = SaveVesselManagement();
        }

        /// <summary>
        /// Asks only when the end date moves into the window: the new end date falls on or before
        /// today plus the month offset, while the loaded end date was on or after that limit.
        /// Example with an offset of 3: loaded end date empty (treated as MaxValue) and new end
        /// date one month away gives true; a new end date left empty gives MaxValue, so false. With
        /// an offset of 0 the limit is today.
        /// </summary>
        private bool CanShowRelieverNotRequiredConfirmation()
        {
            DateTime dateOfComapreFrom = DateTime.Now.Date.AddMonths(_monthRelieverNotRequiredValue).Date;
            DateTime dateToCompare = SharedObject == null ? DateTime.MaxValue : SharedObject.ManagementEndDate.GetValueOrDefault(DateTime.MaxValue).Date;
            bool isBefore = dateToCompare <= dateOfComapreFrom;
            DateTime dateToCompareFrom = _prevEndDate.GetValueOrDefault(DateTime.MaxValue).Date;
            bool isDatePrevDateAfter = dateToCompareFrom >= dateOfComapreFrom;

            return isDatePrevDateAfter && isBefore;
        }

        /// <summary>
        /// Checks for changes again, so nothing is saved when nothing is dirty. Tabs are marked for
        /// saving before the shared object is saved, which is the point where their changes can be
        /// picked up.
        /// </summary>
        private async Task SaveVesselManagement()
        {
            if (CanSaveManagementDetail())
            {
                if (_serviceTab != null)
                {
                    _serviceTab.SetSave();
                }

                if (_responsibilityTab != null)
                {
                    _responsibilityTab.SetSave();
                }

                if (OnboardCrewAccountTab != null)
                {
                    OnboardCrewAccountTab.SetSave();
                }

                if (!_hasVesselManagementShipMoneyTabPermission && SharedObject != null)
                {
                    SharedObject.ShipMoneyDetails = null;
                }

                AddIsBusy();

                try
                {

                    // A successful save raises SaveExecuted, which starts
                    // SharedObject_SaveExecutedAsync for the follow-up steps and the close.
                    await SharedObject.Save();

                    if (_refreshAfterSave != null && SharedObject != null)
                    {
                        _refreshAfterSave(SharedObject.VesselManagementId);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Handlers are removed before the shared object is cleaned up. The tab collection is
        /// cleaned before the individual tabs, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
                _saveCommand = null;

            if (_sharedObject != null)
            {
                _sharedObject.PropertyChanged -= SharedObject_PropertyChanged;
                _sharedObject.SaveExecuted -= SharedObject_SaveExecuted;

                if (_sharedObject.ManagementCompanyDetail != null)
                    _sharedObject.ManagementCompanyDetail.PropertyChanged -= ManagementCompanyDetail_PropertyChanged;

                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_detailsTab != null)
            {
                _detailsTab.Cleanup();
                _detailsTab = null;
            }

            if (_serviceTab != null)
            {
                _serviceTab.Cleanup();
                _serviceTab = null;
            }

            if (_responsibilityTab != null)
            {
                _responsibilityTab.Cleanup();
                _responsibilityTab = null;
            }

            if (_authorisationTab != null)
            {
                _authorisationTab.Cleanup();
                _authorisationTab = null;
            }

            if (_onboardCrewAccountTab != null)
            {
                _onboardCrewAccountTab.Cleanup();
                _onboardCrewAccountTab = null;
            }

            if (_shipMoneyTab != null)
            {
                _shipMoneyTab.Cleanup();
                _shipMoneyTab = null;
            }

            base.Cleanup();
        }

        #endregion

        #endregion
    }
}
