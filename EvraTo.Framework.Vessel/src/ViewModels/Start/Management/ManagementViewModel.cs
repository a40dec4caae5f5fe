#region Using Directives

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

#endregion // Using Directives

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    /// <summary>
    /// Represents a view model to manage vessel details & allow the manipulation of: vessel general details,
    /// services & responsibilities
    /// </summary>
    public sealed class ManagementViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        // global vessel id
        private string _selectedVesselManagementId;
        /// <summary>
        /// Set from the preview parameter on each Refresh. It is kept unchanged when the parameter
        /// is null.
        /// </summary>
        private string _vesselId;

        // global vessel mgmt detail object
        private VesselManagementDetailViewModel _selectedVesselManagementDetail;

        // global vessel mgmt summary selected item
        private VesselManagementTypeDetailViewModel _managementSummarySelectedItem;

        // global attachment visibility
        private bool _isVisibleAttachments;

        #region Public fields -----------------------------------------------------------------

        #region Management

        /// <summary>
        /// Holds a collection of MangementSummaryViewModels
        /// </summary>
        private ManagementSummaryListViewModel _managementSummary;

        /// <summary>
        /// Gets or sets the MangementSummary
        /// </summary>
        public ManagementSummaryListViewModel ManagementSummary
        {
            get { return _managementSummary; }
            // Set raises the property change, so the view rebinds when a new summary is created or
            // the summary is cleared during Cleanup.
            set { Set(() => ManagementSummary, ref _managementSummary, value); }
        }

        #endregion // Management

        #region Details

        /// <summary>
        /// Holds the list of section to be displayed when viewing a management item
        /// </summary>
        private SpecialisedObservableCollection<ManageDetailsSectionViewModel> _detailSectionList;

        /// <summary>
        /// Gets or sets the DetailSectionList
        /// </summary>
        public SpecialisedObservableCollection<ManageDetailsSectionViewModel> DetailSectionList
        {
            get
            {
                return _detailSectionList;
            }
            set
            {
                this.Set(() => DetailSectionList, ref _detailSectionList, value);
            }
        }

        #endregion // Details

        #region Details -> Section

        /// <summary>
        /// Holds the selected item from the <see cref="DetailSectionList"/> collection
        /// </summary>
        private ManageDetailsSectionViewModel _selectedDetail;

        /// <summary>
        /// Gets or sets the SelectedDetail
        /// </summary>
        public ManageDetailsSectionViewModel SelectedDetail
        {
            get
            {
                return _selectedDetail;
            }
            set
            {
                // The handler runs only when Set reports an actual change, so assigning the same
                // section again does not rebuild the target view.
                if (this.Set(() => SelectedDetail, ref _selectedDetail, value))
                    this.OnSelectedDetailChanged();
            }
        }

        /// <summary>
        /// Holds the selected item for the specified <see cref="SelectedDetail"/> view model
        /// </summary>
        private BaseViewModel _selectedTargetView;

        /// <summary>
        /// Gets the SelectedTargetView
        /// </summary>
        public BaseViewModel SelectedTargetView
        {
            get
            {
                return _selectedTargetView;
            }
            set
            {
                this.Set(() => SelectedTargetView, ref _selectedTargetView, value);
            }
        }
        #endregion // Details -> Section

        #endregion // Public fields

        #region Contructors -------------------------------------------------------------------

        /// <summary>
        /// Instantiates an isntance of a ManagementViewModel
        /// </summary>
        /// <param name="navigationContext">The navigation context which contains all dependency objects / methods</param>
        public ManagementViewModel(INavigationContext navigationContext) :
            base(navigationContext, "MANAGEMENT", false)
        {
            // Other screens send a vessel management id under this token to force that entry to be
            // reselected. This registration is removed in Cleanup.
            Messenger.Default.Register<string>(this, "ManageFleetToken", RefreshManagement);
        }

        /// <summary>
        /// Instantiates an design time instance of a ManagementViewModel
        /// </summary>
        public ManagementViewModel() : base(NavigationContext.DesignContext(), "", false)
        {
            // Check view model is in design mode
            if (this.IsInDesignMode)
                this.ManagementSummary = new ManagementSummaryListViewModel();
        }

        #endregion // Contructors

        #region Public methods ----------------------------------------------------------------

        /// <summary>
        /// Method to be invoked when the tab item is refreshed with the parameter provided.
        /// </summary>
        /// <param name="parameter">Parameter</param>
        public override void Refresh(VesselPreviewViewModel parameter)
        {
            // The order matters. Parameters and the attachment flag must be in place before the
            // summary is created or refreshed, because the General section reads
            // _isVisibleAttachments.
            this.ExtractParameters(parameter);
            // The flag is read again on every Refresh, so a change in global settings takes effect
            // on the next refresh.
            this.SetVisibilityForJoiningLeavingDocument();
            // The summary is built once and keeps its change callback across later refreshes. Only
            // its parameter is updated each time.
            this.InitialiseManagementSummary();
            this.UpdateManagementSummary();
            this.RefreshManagementSummary();
        }
        #endregion // Public methods

        #region Private methods ---------------------------------------------------------------

        ///<summary>
        ///Assigns values to the properties given the parameter supplied
        ///from the parent view model
        ///</summary>
        ///<param name="parameter">Parameter</param>
        private void ExtractParameters(VesselPreviewViewModel parameter)
        {
            // A null parameter leaves the previous vessel id in place instead of clearing it.
            if (parameter != null)
            {
                _vesselId = parameter.Id;
            }
        }

        /// <summary>
        /// This flag decides whether the General section shows the joining and leaving documents.
        /// </summary>
        private void SetVisibilityForJoiningLeavingDocument()
        {
            _isVisibleAttachments = VMService.ModuleService.GlobalSettings.VesselManagementJoiningAndLeavingDocument;
        }

        /// <summary>
        /// Initialise a new management summary ( if required )
        /// </summary>
        private void InitialiseManagementSummary()
        {
            // Check the ManagementSummary hasnt yet been initialised
            if (this._managementSummary == null)
                // Initialise management summary
                this.ManagementSummary = new ManagementSummaryListViewModel(this.NavigationContext, this.Parameter)
                {
                    SelectedVesselManagementDetailChanged = this.SelectedVesselManagementDetailChanged
                };
        }

        /// <summary>
        /// Update the management summary parameter given the parameter supplied
        /// from the parent view model
        /// </summary>
        private void UpdateManagementSummary()
        {
            // Check the ManagementSummary is initialised
            if (this._managementSummary != null)
                // Set the parameter to trigger the data refresh
                this.ManagementSummary.Parameter = this.Parameter;
        }

        /// <summary>
        ///  Refreshes the selected management summary
        /// </summary>
        private void RefreshManagementSummary()
        {
            // Check the ManagementSummary is initialised
            if (this._managementSummary != null)
                // Refresh the ManagementSummary
                this.ManagementSummary.Refresh();
        }

        /// <summary>
        ///  Refreshes the selected management summary using given vesselmanagement
        /// </summary>
        /// <param name="vesselManagementId">string </param>
        private void RefreshManagement(string vesselManagementId)
        {
            // Nothing happens when the id is not in the summary. Setting the selection to null
            // first forces a change even when the same item is already selected, so its details
            // get reloaded.
            if (this.ManagementSummary != null && this.ManagementSummary.Any(x => x.VesselManagementId == vesselManagementId))
            {
                // deselect current item
                this.ManagementSummary.SelectedItem = null;
                // select new item 
                this.ManagementSummary.SelectedItem = this.ManagementSummary.Where(x => x.VesselManagementId == vesselManagementId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the vessel management details with the id of the selected vessel management item
        /// </summary>
        private async Task GetSelectedVesselManagementDetails()
        {
            // Cleanup the vessel management detail
            this.CleanupSelectedManagementDetail();

            // call the parent vm methods to ensure the users know this view is in the process of doing some work
            this.AddIsBusy();

            // cancel any previous pending load and get a new cancelation token
            CancellationToken token = this.CreateCurrentCancelationToken();

            // This stays null when the id is blank or when nothing is found. In each case a blank
            // detail view model is built below. A cancelled load stores nothing.
            VesselManagementDetail selectedManagementDetail = null;

            // Only cancellation is swallowed here. Any other failure propagates out of the async
            // call, and RemoveIsBusy still runs in finally.
            try
            {
                // Retrieve the vessel mgmt detail ( only if valid )
                if (!string.IsNullOrWhiteSpace(this._selectedVesselManagementId))
                    selectedManagementDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselManagementDetailById(this._selectedVesselManagementId, token);
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                // This runs whatever the outcome, so the busy counter added above stays balanced.
                this.RemoveIsBusy();
            }

            // A load superseded by a later selection stores nothing, even when its response
            // arrived before the cancel.
            if (token.IsCancellationRequested)
                return;

            //Order descendingly by fromdate
            this.SortMappedFleets(selectedManagementDetail);

            // Check a valid object has been retrieved
            if (selectedManagementDetail != null)
                // Initialise the selected management detail
                this._selectedVesselManagementDetail = new VesselManagementDetailViewModel(selectedManagementDetail, this.NavigationContext);
            else
                // Initialise a blank selected management detail
                this._selectedVesselManagementDetail = new VesselManagementDetailViewModel(this.NavigationContext);
        }

        /// <summary>
        /// The fleet groups on the detail are replaced with a list sorted newest FromDate first,
        /// for example 2021 before 2019. A null or empty list is left as it is.
        /// </summary>
        private void SortMappedFleets(VesselManagementDetail selectedManagementDetail)
        {
            if (selectedManagementDetail == null || selectedManagementDetail.FleetGroups == null || !selectedManagementDetail.FleetGroups.Any())
                return;

            // The sort is applied to the data object before the view model wraps it, so every
            // section sees the sorted order.
            selectedManagementDetail.FleetGroups = selectedManagementDetail.FleetGroups.OrderByDescending(r => r.FromDate).ToList();
        }

        /// <summary>
        /// Select the first chosen detail or nulls the selected detail if no element exist (triggering an OnSelectedDetailChanged)
        /// </summary>
        private void SelectFirstDetail()
        {
            // Default the selected detail to the first view model ( if there are any )
            this.SelectedDetail = this.DetailSectionList != null && this.DetailSectionList.Any() ? this.DetailSectionList.FirstOrDefault() : null;
        }

        #endregion // private Methods

        #region Event handlers ----------------------------------------------------------------

        /// <summary>
        /// Event handler which is called when the property 'SelectedVesselManagementDetail' has been changed
        /// </summary>
        private void SelectedVesselManagementDetailChanged()
        {
            // Cleanup the detail section list
            CleanupDetailSectionList();
            // Check the ManagementSummary is initialised
            if (this.ManagementSummary != null && this.ManagementSummary.SelectedItem != null)
            {
                // extract the id
                this._selectedVesselManagementId = this.ManagementSummary.SelectedItem.VesselManagementId;

                // extract the object
                this._managementSummarySelectedItem = this.ManagementSummary.SelectedItem;

                // Initialise the section list
                this.InitialiseDetailSectionList();

                // Update the selected item ( async call )
                var task = UpdateSelectedItemAsync();
            }
        }


        /// <summary>
        /// Initialises the DetailSectionList property given no details have already been supplied
        /// </summary>
        private void InitialiseDetailSectionList()
        {
            // If the DetailSectionList hasnt been set yet
            if (this.DetailSectionList == null)
            {
                // Create a specialied observable collection ( runs on UI thread )
                SpecialisedObservableCollection<ManageDetailsSectionViewModel> observableManageDetailsSectionViewModelList = new SpecialisedObservableCollection<ManageDetailsSectionViewModel>(NavigationContext);
                // Add items to the collection
                observableManageDetailsSectionViewModelList.Add(GetManageDetailsSectionViewModel(ManagementDetailsSection.General));
                // The order of the sections sets the display order, and General comes first so
                // that SelectFirstDetail opens it.
                observableManageDetailsSectionViewModelList.Add(GetManageDetailsSectionViewModel(ManagementDetailsSection.Services));
                observableManageDetailsSectionViewModelList.Add(GetManageDetailsSectionViewModel(ManagementDetailsSection.Responsibility));
                observableManageDetailsSectionViewModelList.Add(GetManageDetailsSectionViewModel(ManagementDetailsSection.VesselProfile));
                observableManageDetailsSectionViewModelList.Add(GetManageDetailsSectionViewModel(ManagementDetailsSection.PurchasingProfile));
                observableManageDetailsSectionViewModelList.Add(GetManageDetailsSectionViewModel(ManagementDetailsSection.CrewProfile));
                // Initialise the details on the UI thread
                this.DetailSectionList = observableManageDetailsSectionViewModelList;
            }
        }

        /// <summary>
        /// Retrieves a new instnace of a <see cref="ManageDetailsSectionViewModel"/> given the provided details
        /// </summary>
        /// <param name="source">The section which this uses to derive its content</param>
        private ManageDetailsSectionViewModel GetManageDetailsSectionViewModel(ManagementDetailsSection source)
        {
            // Return the view model
            return new ManageDetailsSectionViewModel(this.NavigationContext)
            {
                // Extract the correct values
                Identifier = EnumsHelper.GetKeyValue(source),
                Description = EnumsHelper.GetDescription(source)
            };
        }



        /// <summary>
        /// Asynchronous method which updates the selected vessel mangement detail given the selected id.  This
        /// also selects the first item from the DetailSectionList, so the UI renders as expected.
        /// </summary>
        private async Task UpdateSelectedItemAsync()
        {
            // Get the selected vessel management details
            await this.GetSelectedVesselManagementDetails();
            // select the first detail ( only when this load produced a detail )
            if (this._selectedVesselManagementDetail != null)
                SelectFirstDetail();
        }

        /// <summary>
        /// Method to cleanup the selected detail section list
        /// </summary>
        private void CleanupDetailSectionList()
        {
            // Check if DetailSectionList has been set
            if (this.DetailSectionList != null)
            {
                // Cleanup each item
                this.DetailSectionList.Cleanup();
                // Clear the collection
                this.DetailSectionList = null;
            }
        }

        /// <summary>
        /// Event handler which is called when the property 'SelectedDetail' has been changed
        /// </summary>
        private void OnSelectedDetailChanged()
        {
            // Cleanup the selected target view ( section 1 )
            CleanupSelectedTargetView();
            // Check the collection is initialised and that we have a selected detail item
            if (this._detailSectionList != null && this._detailSectionList.Any() && this.SelectedDetail != null)
            {
                // General 
                if (this.SelectedDetail.Identifier == EnumsHelper.GetKeyValue(ManagementDetailsSection.General))
                    this.SelectedTargetView = new ManagementGeneralDetailsViewModel(this.NavigationContext, this._selectedVesselManagementDetail, this._managementSummarySelectedItem, _isVisibleAttachments);
                // Service 
                else if (this.SelectedDetail.Identifier == EnumsHelper.GetKeyValue(ManagementDetailsSection.Services))
                    this.SelectedTargetView = new ManagementServiceDetailsViewModel(this.NavigationContext, this._selectedVesselManagementDetail);
                // Responsibility 
                else if (this.SelectedDetail.Identifier == EnumsHelper.GetKeyValue(ManagementDetailsSection.Responsibility))
                    this.SelectedTargetView = new ManagementResponsibilityDetailsViewModel(this.NavigationContext, this._selectedVesselManagementDetail);

                // Vessel Profile
                else if (this.SelectedDetail.Identifier == EnumsHelper.GetKeyValue(ManagementDetailsSection.VesselProfile))
                    this.SelectedTargetView = new ManagementVesselProfileDetailsViewModel(this.NavigationContext, this._selectedVesselManagementDetail);

                // Purchasing Profile
                else if (this.SelectedDetail.Identifier == EnumsHelper.GetKeyValue(ManagementDetailsSection.PurchasingProfile))
                    this.SelectedTargetView = new ManagementPurchasingProfileDetailsViewModel(this.NavigationContext, this._selectedVesselManagementDetail);

                // Crew Profile
                else if (this.SelectedDetail.Identifier == EnumsHelper.GetKeyValue(ManagementDetailsSection.CrewProfile))
                    this.SelectedTargetView = new ManagementCrewProfileDetailsViewModel(this.NavigationContext, this._selectedVesselManagementDetail);
            }
        }


        /// <summary>
        /// Cleanup the SelectedTargetView object
        /// </summary>
        private void CleanupSelectedTargetView()
        {
            // Check there is an item which we need to cleanup
            if (this.SelectedTargetView != null)
            {
                // Cleanup  ( unhook events etc )
                this.SelectedTargetView.Cleanup();
                // Clear the target view
                this.SelectedTargetView = null;
            }
        }


        /// <summary>
        /// Cleanup the SelectedVesselManagementDetail object
        /// </summary>
        private void CleanupSelectedManagementDetail()
        {
            // Check this needs cleaning up
            if (this._selectedVesselManagementDetail != null)
            {
                // Cleanup  ( unhook events etc )
                this._selectedVesselManagementDetail.Cleanup();
                // Clear the management detail
                this._selectedVesselManagementDetail = null;
            }
        }

        #endregion // Event handlers

        #region Cleanup -----------------------------------------------------------------------

        /// <summary>
        /// Cleanup everything we are holding onto to ensure there are no memory leaks
        /// </summary>
        public override void Cleanup()
        {
            // The unregister must match the registration in the constructor, by token and handler,
            // so that the messenger drops its reference to this view model.
            Messenger.Default.Unregister<string>(this, "ManageFleetToken", RefreshManagement);
            // Check ManagementSummary collection are initialised
            if (this.ManagementSummary != null)
            {
                // Release the event handlers
                this.ManagementSummary.CleanupItems();

                // Remove all the items to allow for garbage collection
                this.ManagementSummary.Clear();

                // Items are cleaned and removed before the summary itself is cleaned up and
                // released.
                this.ManagementSummary.Cleanup();

                this.ManagementSummary = null;
            }
            // Check DetailSectionList collections are initialised
            if (this._detailSectionList != null)
            {
                // Clear the collection
                this._detailSectionList.Clear();
                // The private field is cleared directly, so no property change is raised and
                // OnSelectedDetailChanged is not triggered during teardown.
                this._detailSectionList = null;
            }

            // Check SelectedDetail is initialised
            if (this._selectedDetail != null)
            {
                // The backing field is used instead of the property, so clearing the selection
                // does not rebuild a target view while tearing down.
                this._selectedDetail.Cleanup();

                this._selectedDetail = null;
            }
            // Check SelectedTargetView is initialised 
            if (this._selectedTargetView != null)
            {
                // Call its cleanup method to ensure any events it holds are removed
                this._selectedTargetView.Cleanup();
                // Reset for garbage collection
                this._selectedTargetView = null;
            }
            // Check _selectedVesselManagementDetail to cleanup
            if (this._selectedVesselManagementDetail != null)
            {
                // Cleanup the vm of its events
                this._selectedVesselManagementDetail.Cleanup();
                // Clear the vm
                this._selectedVesselManagementDetail = null;
            }

            // Local state is released before the base cleanup runs.
            base.Cleanup();
        }

        #endregion // Cleanup

    }
}
