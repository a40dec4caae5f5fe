/*
 * Second wizard step, which lists the items of the landing form held in
 * SharedData.SelectedLandingForm and stores the picked item back into SharedData as
 * SelectedLandingItems and LfiIds. For work basket popups the wizard assigns the vessel,
 * component, hierarchy and job properties, and this step only exposes them for binding. Moving on
 * requires a selection, and a work basket popup rejects an item already linked with report work
 * done, showing a warning. Selection changes re-evaluate the wizard commands through the callback
 * passed in at construction.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapLandingItem
{
    public partial class SelectLandingItemWizardStepViewModel : WizardStepViewModel<CommonMapLandingItemSharedData>
    {
        #region Attributes

        /// <summary>
        /// Same parameter object the wizard holds. It supplies the popup origin, the vessel id for
        /// loading items, and the ids used by NavigateComponentDetailCommand.
        /// </summary>
        private CommonViewNavigationParameter _startParam;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private ComponentSearchResponseViewModel _componentDetails;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        private ReportWorkOrder _jobDetails;

        /// <summary>
        /// Replaced on every load, so any earlier selection is lost each time the step is shown
        /// again.
        /// </summary>
        private SpecialisedObservableCollection<LandingFormItemDetailViewModel> _landingItemsList;

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created lazily on first access. Cleanup sets it to null, so a later access would
                // build a new command.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        #endregion Attributes

        /// <summary>
        /// Index is the step position the wizard assigns, which is 2 for this step, and "Items" is
        /// the step title.
        /// </summary>
        public SelectLandingItemWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, CommonMapLandingItemSharedData sharedData, CommonViewNavigationParameter startParam, int index)
            : base(navigationContext, "Items", raiseCommandChanges, sharedData, index)
        {
            _startParam = startParam;
        }

        #region Methods

        /// <summary>
        /// Going back only clears the selection. The list stays until OnSelected reloads it.
        /// </summary>
        public override void GoBack()
        {
            if (LandingItemsList != null && LandingItemsList.SelectedItem!= null)
            {
                LandingItemsList.SelectedItem = null;
            }
        }

        /// <summary>
        /// A work basket popup refuses an item already linked with report work done and warns the
        /// user. Any other origin only needs a selected item.
        /// </summary>
        public override bool CanGoNext()
        {
            if(_startParam != null && _startParam.PopupOrigin == "WorkBasket" && LandingItemsList != null && LandingItemsList.SelectedItem != null && LandingItemsList.SelectedItem.IsLinkedWithRWD)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot link item.\nLanding item already linked with report work done of a work order.");
                return false;
            }

            return LandingItemsList != null && LandingItemsList.SelectedItem != null;
        }

        public override void GoNext()
        {
            if (SharedData != null && LandingItemsList != null)
            {
                // Wraps the single selected item in a list, so LfiIds becomes a one-element list
                // holding that item's LfiId.
                SharedData.SelectedLandingItems = new List<LandingFormItemDetailViewModel> { LandingItemsList.SelectedItem };
                SharedData.LfiIds = (SharedData.SelectedLandingItems != null && SharedData.SelectedLandingItems.Any()) ? SharedData.SelectedLandingItems.Select(x => x.LfiId).ToList() : null;
            }
        }

        /// <summary>
        /// Loads the items of the landing form chosen on the previous step each time this step is shown.
        /// </summary>
        protected override void OnSelected()
        {
            var task = GetLandingFormItemsAsync();
        }
        #endregion Methods

        #region Helpers

        /// <summary>
        /// Needs a vessel id and the form id from SharedData. If either is blank, no call is made
        /// and an empty list is shown.
        /// </summary>
        private async Task GetLandingFormItemsAsync()
        {
            List<LandingFormItemDetail> result = null;
            var lfdId = (SharedData != null && SharedData.SelectedLandingForm != null) ? SharedData.SelectedLandingForm.LfdId : null; 

            AddIsBusy();
            // Swaps in a fresh token for this load's service call.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                if (_startParam != null && !string.IsNullOrWhiteSpace(_startParam.VesselId) && !string.IsNullOrWhiteSpace(lfdId))
                {
                    result = await VMService.DataService.VesselPMSService.GetLandingFormItems(_startParam.VesselId, lfdId, token);
                       
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            
            // Only a non-empty result gets the selection callback. With an empty list nothing can
            // be selected, so CanGoNext stays false.
            if(result != null && result.Any())
            {
                LandingItemsList = new SpecialisedObservableCollection<LandingFormItemDetailViewModel>(NavigationContext, result.Select(l => new LandingFormItemDetailViewModel(l, NavigationContext, false)));
                LandingItemsList.OnSelectedItemChanged = OnLandingFormItemSelection;
            }
            else
            {
                LandingItemsList = new SpecialisedObservableCollection<LandingFormItemDetailViewModel>(NavigationContext);
            }
           
        }

        /// <summary>
        /// A new landing item selection changes whether the wizard can move on.
        /// </summary>
        private void OnLandingFormItemSelection(LandingFormItemDetailViewModel item)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Opens the component editor only when system area, component and selected vessel are all
        /// present. Otherwise the command does nothing.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!string.IsNullOrWhiteSpace(_startParam.SystemAreaId) && !string.IsNullOrWhiteSpace(_startParam.ComponentId) && _startParam.SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _startParam.SystemAreaId, _startParam.ComponentId, null, _startParam.SelectedVessel);
            }
        }

        #endregion Helpers
        /// <summary>
        /// Unhooks the selection callback before cleaning up the item list, then drops the
        /// parameter and the command before the base cleanup.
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

            if(_landingItemsList != null)
            {
                _landingItemsList.OnSelectedItemChanged -= OnLandingFormItemSelection;
                _landingItemsList.Cleanup();
                _landingItemsList = null;
            }

            if (_jobDetails != null)
            {
                _jobDetails = null;
            }

            _startParam = null;
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Each load replaces the whole collection, and the change notification makes bound lists
        /// pick up the new instance.
        /// </summary>
        public SpecialisedObservableCollection<LandingFormItemDetailViewModel> LandingItemsList
        {
            get { return _landingItemsList; }
            set
            {
                _landingItemsList = value;
                RaisePropertyChanged(() => LandingItemsList);
            }
        }

        /// <summary>
        /// The wizard assigns these header properties for work basket popups; this step never loads
        /// them itself. Each setter raises a change notification for binding.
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
