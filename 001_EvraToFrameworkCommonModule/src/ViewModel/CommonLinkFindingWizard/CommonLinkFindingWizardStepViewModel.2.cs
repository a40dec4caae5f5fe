namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard
{
    using System.Collections.Generic;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Contracts.Custom.Component;
    using EvraTo.Contracts.Custom.DefectManager;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.Inspections;
    using System;

    /// <summary>
    /// Wizard step that hosts one of two finding views. The inspection view is used when SharedData
    /// has an InspectionVersionNo; otherwise the defect finding view is used.
    /// </summary>
    public class CommonLinkFindingWizardStepViewModel : WizardStepViewModel<CommonViewNavigationParameter>
    {
        private string _vesselId;
        private BaseViewModel _findingWizardStepView;
        private DefectDetail _defectAttribute;
        private string _systemAreaPath;
        private ComponentSearchResponseViewModel _componentDetails;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private List<InspectionFindingTypeDetail> _findingTypes;
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _navigateComponentDetailCommand;

        /// <summary>
        /// Gets the Finding Wizard Step View.
        /// </summary>
        public BaseViewModel FindingWizardStepView
        {
            get => _findingWizardStepView;
            set => Set(() => FindingWizardStepView, ref _findingWizardStepView, value);
        }

        public DefectDetail DefectAttribute
        {
            get => _defectAttribute;
            set => Set(() => DefectAttribute, ref _defectAttribute, value);
        }

        public string SystemAreaPath
        {
            get => _systemAreaPath;
            set => Set(() => SystemAreaPath, ref _systemAreaPath, value);
        }

        /// set or get the  ComponentDetails
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set { this.Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<InspectionFindingTypeDetail> FindingTypes
        {
            get => _findingTypes;
            set => Set(() => FindingTypes, ref _findingTypes, value);
        }

        /// <summary>
        /// Gets the Navigate Vessel command
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonLinkFindingWizardStepViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigationContext value.</param>
        /// <param name="raiseCommandChanges">The raiseCommandChanges value.</param>
        /// <param name="sharedData">The sharedData value.</param>
        /// <param name="index">The index value.</param>
        public CommonLinkFindingWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, CommonViewNavigationParameter sharedData, int index)
         : base(navigationContext, "Link Finding", raiseCommandChanges, sharedData, index)
        {
            // Without shared data the vessel id stays null, so NavigateVessel does nothing.
            if (sharedData != null)
            {
                _vesselId = sharedData.VesselId;
            }
        }

        /// <summary>
        /// Returns null when no view is hosted or the view is neither known type.
        /// </summary>
        public List<InspectionFindingDetailSearchResponse> SetSharedData()
        {
            List<InspectionFindingDetailSearchResponse> findingDetails = null;
            if (FindingWizardStepView != null)
            {
                // The type match is exact, so a subclass of either view model would not match
                // here.
                if (FindingWizardStepView.GetType().Equals(typeof(FindingWizardStepViewModel)))
                {
                    findingDetails = (FindingWizardStepView as FindingWizardStepViewModel).SetSharedData();
                }
                else if (FindingWizardStepView.GetType().Equals(typeof(InspectionFindingWizardStepViewModel)))
                {
                    findingDetails = (FindingWizardStepView as InspectionFindingWizardStepViewModel).SetSharedData();
                }
            }
            return findingDetails;
        }

        /// <summary>
        /// Determines whether this instance [can go next].
        /// </summary>
        /// <returns>A value indicating whether this instance [can go next].</returns>
        public override bool CanGoNext()
        {
            // Defers to the hosted view. Only when none of the known types is hosted does the base
            // rule apply.
            if (FindingWizardStepView != null)
            {
                if (FindingWizardStepView.GetType().Equals(typeof(FindingWizardStepViewModel)))
                {
                    return (FindingWizardStepView as FindingWizardStepViewModel).CanGoNext();
                }
                else if (FindingWizardStepView.GetType().Equals(typeof(InspectionFindingWizardStepViewModel)))
                {
                    return (FindingWizardStepView as InspectionFindingWizardStepViewModel).CanGoNext();
                }
            }

            return base.CanGoNext();
        }

        /// <summary>
        /// Raises the <see cref="E:Selected" /> event.
        /// </summary>
        protected override void OnSelected()
        {
            if (SharedData.InspectionVersionNo.HasValue)
            {
                // The view is rebuilt only when it is missing or of the other kind. An existing
                // view of the right kind is reused with its state, and FindingTypes is not
                // reassigned to it.
                if (FindingWizardStepView == null || !FindingWizardStepView.GetType().Equals(typeof(InspectionFindingWizardStepViewModel)))
                {
                    // The previous view is cleaned up before it is replaced, so it does not linger
                    // once the mode switches.
                    CleanUpFindingWizardStepView();
                    // The view receives RaiseCommandChanges so its own changes can refresh the
                    // wizard's commands.
                    FindingWizardStepView = new InspectionFindingWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData);
                    (FindingWizardStepView as InspectionFindingWizardStepViewModel).FindingTypes = _findingTypes;
                }

                (FindingWizardStepView as InspectionFindingWizardStepViewModel).OnSelected();
            }
            else
            {
                if (FindingWizardStepView == null || !FindingWizardStepView.GetType().Equals(typeof(FindingWizardStepViewModel)))
                {
                    CleanUpFindingWizardStepView();
                    FindingWizardStepView = new FindingWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData);
                    (FindingWizardStepView as FindingWizardStepViewModel).FindingTypes = _findingTypes;
                }

                (FindingWizardStepView as FindingWizardStepViewModel).OnSelected();
            }

            // The base selection runs only after the hosted view has handled its own selection.
            base.OnSelected();
        }

        /// <summary>
        /// Only the two known view types get Cleanup called, but any hosted view is cleared.
        /// </summary>
        private void CleanUpFindingWizardStepView()
        {
            if (FindingWizardStepView != null)
            {
                if (FindingWizardStepView.GetType().Equals(typeof(FindingWizardStepViewModel)))
                {
                    (FindingWizardStepView as FindingWizardStepViewModel).Cleanup();
                }
                else if (FindingWizardStepView.GetType().Equals(typeof(InspectionFindingWizardStepViewModel)))
                {
                    (FindingWizardStepView as InspectionFindingWizardStepViewModel).Cleanup();
                }
                FindingWizardStepView = null;
            }
        }

        private void NavigateVessel()
        {
            // Without a vessel id the command is a no-op.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        private void NavigateComponentDetail()
        {
            // If VesselHeaderDetail is null, the menu item gets a null identifier and text.
            UserMenuItem menuDetail = new UserMenuItem { Identifier = VesselHeaderDetail?.Id, DisplayText = VesselHeaderDetail?.Name, UserMenuItemType = UserMenuItemType.Vessel };
            // Requires DefectAttribute and its HeaderDetail to be set; neither is null-checked
            // here.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(base.ID, _defectAttribute.HeaderDetail.PtrId, _defectAttribute.HeaderDetail.PgrId, _defectAttribute.HeaderDetail.ParentComponentId, menuDetail, null, true, false, false, null, false);
        }

        /// <summary>
        /// Commands are dropped and the hosted view is cleaned up before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _navigateComponentDetailCommand = null;
            _navigateVesselCommand = null;
            CleanUpFindingWizardStepView();
            base.Cleanup();
        }
    }
}
