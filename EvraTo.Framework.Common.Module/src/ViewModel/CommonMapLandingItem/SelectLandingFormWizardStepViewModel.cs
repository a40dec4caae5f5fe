/*
 * First wizard step: lists landing forms for a vessel, a status filter and an optional date range,
 * and records the chosen form in the shared data that the wizard gives to every step. The
 * constructor stores the start parameter, then builds the landing form scroll collection and
 * starts loading it at once. GoNext copies the selected form and its id into the shared data, and
 * the item step reads that id to load items. Vessel, component, hierarchy and job fields are never
 * loaded here; the wizard assigns them through the public properties.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapLandingItem
{
    public partial class SelectLandingFormWizardStepViewModel : WizardStepViewModel<CommonMapLandingItemSharedData>
    {
        #region Attributes

        /// <summary>
        /// Null when the step gets no start parameter. InitialiseData then builds no list, so
        /// LandingFormDetailsList stays null and CanGoNext stays false.
        /// </summary>
        private CommonViewNavigationParameter _startParam;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private ComponentSearchResponseViewModel _componentDetails;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        private ReportWorkOrder _jobDetails;

        private CommonLandingFormDetailScrollCollection _landingFormDetailsList;

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created on first read. Cleanup sets it back to null, so a read after Cleanup
                // builds a new command.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        #endregion Attributes

        /// <summary>
        /// Constructing the step already starts the search through InitialiseData, so the load
        /// begins before the step is shown.
        /// </summary>
        public SelectLandingFormWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, CommonMapLandingItemSharedData sharedData, CommonViewNavigationParameter startParam, int index)
            : base(navigationContext, "Landing Form", raiseCommandChanges, sharedData, index)
        {
            _startParam = startParam;            
            InitialiseData();
        }

        #region Methods

        /// <summary>
        /// Next is enabled only once a landing form row is selected.
        /// </summary>
        public override bool CanGoNext()
        {
            return LandingFormDetailsList != null && LandingFormDetailsList.SelectedItem != null;
        }

        public override void GoNext()
        {
            // Without a selection SharedData is left unchanged, so any form chosen earlier stays
            // in place.
            if (SharedData != null && LandingFormDetailsList != null && LandingFormDetailsList.SelectedItem != null)
            {
                SharedData.SelectedLandingForm = LandingFormDetailsList.SelectedItem;
                // The id is stored separately because the work basket Finish passes on only LfdId
                // and LfiIds, not the selected view model.
                SharedData.LfdId = SharedData.SelectedLandingForm.LfdId;
            }
        }

        #endregion Methods

        #region Helpers

        /// <summary>
        /// Builds the search for landing forms of the vessel and status ids, then starts loading at
        /// once, so the list begins filling as the step is constructed.
        /// </summary>
        private void InitialiseData()
        {
            if (_startParam != null)
            {
                LandingFormDetailRequest response = new LandingFormDetailRequest
                {
                    VesselId = _startParam.VesselId,
                    StatusIds = _startParam.StatusIds
                };

                // Either bound may be missing; a null date leaves that side of the request unset,
                // so the search has no limit on that side.
                if (_startParam.FromDate != null)
                {
                    // The time part is dropped so the range starts at midnight of the from date.
                    response.FromDate = new DateTime(_startParam.FromDate.Value.Year, _startParam.FromDate.Value.Month, _startParam.FromDate.Value.Day);
                }
                if (_startParam.ToDate != null)
                {
                    // Set to 23:59:59 so forms from any time on the to date fall inside the range.
                    // With a to date of 10 March the range ends at 10 March 23:59:59.
                    response.ToDate = new DateTime(_startParam.ToDate.Value.Year, _startParam.ToDate.Value.Month, _startParam.ToDate.Value.Day, 23, 59, 59);
                }

                LandingFormDetailsList = new CommonLandingFormDetailScrollCollection(NavigationContext, RaiseCommandChanges);
                // The request has to be set before Refresh so that the first load already uses the
                // vessel, status and date filter.
                LandingFormDetailsList.SetSearchRequest(response);
                LandingFormDetailsList.Refresh();
            }
        }

        private void NavigateComponentDetail()
        {
            // Navigates only when system area, component and vessel are all known; otherwise the
            // command does nothing.
            if (!string.IsNullOrWhiteSpace(_startParam.SystemAreaId) && !string.IsNullOrWhiteSpace(_startParam.ComponentId) && _startParam.SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _startParam.SystemAreaId, _startParam.ComponentId, null, _startParam.SelectedVessel);
            }
        }
        #endregion Helpers

        /// <summary>
        /// Releases what the wizard assigned through the properties as well as the list this step
        /// built, then drops the start parameter and the command.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.ForEach(x => x.Cleanup());
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }


            if(_landingFormDetailsList != null)
            {
                _landingFormDetailsList.Cleanup();
                _landingFormDetailsList = null;
            }
            if(_jobDetails != null)
            {
                _jobDetails = null;
            }

            _startParam = null;
            _navigateComponentDetailCommand = null;
           

            base.Cleanup();
        }

        public CommonLandingFormDetailScrollCollection LandingFormDetailsList
        {
            get { return _landingFormDetailsList; }
            set
            {
                _landingFormDetailsList = value;
                RaisePropertyChanged(() => LandingFormDetailsList);
            }
        }

        /// <summary>
        /// Assigned by the wizard after construction only when it is opened from the work basket;
        /// stays null for any other origin.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set
            {
                _componentDetails = value;
                RaisePropertyChanged(() => ComponentDetails);
            }
        }

        /// <summary>
        /// Holds the hierarchy as the wizard set it, ordered by Index with the highest first, or
        /// null when nothing was loaded.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set
            {
                _componentHierarchy = value;
                RaisePropertyChanged(() => ComponentHierarchy);
            }
        }

        public ReportWorkOrder JobDetails
        {
            get { return _jobDetails; }
            set
            {
                _jobDetails = value;
                RaisePropertyChanged(() => JobDetails);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                _vesselHeaderDetail = value;
                RaisePropertyChanged(() => VesselHeaderDetail);
            }
        }
    }
}
