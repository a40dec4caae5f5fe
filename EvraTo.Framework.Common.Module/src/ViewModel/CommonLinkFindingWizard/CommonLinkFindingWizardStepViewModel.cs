/*
 * A "Link Finding" wizard step that hosts one of two inner step view models and forwards work to
 * it. When selected, it uses InspectionFindingWizardStepViewModel if SharedData carries an
 * InspectionVersionNo and FindingWizardStepViewModel otherwise. It keeps the current inner step
 * when its type already matches, and cleans it up when it has to be swapped. CanGoNext and
 * SetSharedData go to whichever inner step exists, matched by exact runtime type. Two commands
 * open the vessel listing and the component editor, and Cleanup releases the commands and the
 * inner step.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Vessels;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard
{
    public partial class CommonLinkFindingWizardStepViewModel : WizardStepViewModel<CommonViewNavigationParameter>
    {
        #region Properties

        #region Properties - Privates

        /// <summary>
        /// Copied from the shared data at construction only; it stays null when none was given, and
        /// then the vessel command does nothing.
        /// </summary>
        private string _vesselId = null;

        #endregion

        #region Properties - Protected

        private BaseViewModel _findingWizardStepView;

        #region  Common

        private DefectDetail _defectAttribute;

        private string _systemAreaPath;

        private ComponentSearchResponseViewModel _componentDetails;

        #endregion

        #region Headers

        private VesselPreviewViewModel _vesselHeaderDetail = null;

        #endregion

        /// <summary>
        /// Handed to an inner step only when that step is created, so a reused inner step keeps the
        /// list it first received.
        /// </summary>
        private List<InspectionFindingTypeDetail> _findingTypes;

        #region Commands

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            // Created on first access and cached; Cleanup clears the cache, so a later read builds
            // a new command.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        #endregion

        #endregion

        #endregion

        #region Constructors

        public CommonLinkFindingWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, CommonViewNavigationParameter sharedData, int index) :
            base(navigationContext, "Link Finding", raiseCommandChanges, sharedData, index)
        {
            // With null shared data the vessel id stays unset, though the base constructor still
            // receives the null.
            if (sharedData != null)
            {
                this._vesselId = sharedData.VesselId;
            }
        }

        #endregion

        #region Methods

        public List<InspectionFindingDetailSearchResponse> SetSharedData()
        {
            // Stays null when there is no inner step or it is neither known type, so callers must
            // handle a null list.
            List<InspectionFindingDetailSearchResponse> result = null;

            if (FindingWizardStepView != null)
            {
                // GetType().Equals matches the exact runtime type, so a subclass of either step
                // type is not recognised here.
                if (FindingWizardStepView.GetType().Equals(typeof(FindingWizardStepViewModel)))
                {
                    FindingWizardStepViewModel wizardStepView = FindingWizardStepView as FindingWizardStepViewModel;
                    result = wizardStepView.SetSharedData();
                }
                else if (FindingWizardStepView.GetType().Equals(typeof(InspectionFindingWizardStepViewModel)))
                {
                    InspectionFindingWizardStepViewModel wizardStepView = FindingWizardStepView as InspectionFindingWizardStepViewModel;
                    result = wizardStepView.SetSharedData();
                }
            }
            return result;
        }

        #region Wizard Actions

        public override bool CanGoNext()
        {
            if (FindingWizardStepView != null)
            {
                if (FindingWizardStepView.GetType().Equals(typeof(FindingWizardStepViewModel)))
                {
                    FindingWizardStepViewModel wizardStepView = FindingWizardStepView as FindingWizardStepViewModel;
                    return wizardStepView.CanGoNext();
                }
                else if (FindingWizardStepView.GetType().Equals(typeof(InspectionFindingWizardStepViewModel)))
                {
                    InspectionFindingWizardStepViewModel wizardStepView = FindingWizardStepView as InspectionFindingWizardStepViewModel;
                    return wizardStepView.CanGoNext();
                }
            }
            // Without a recognised inner step, the decision falls back to the base wizard rule.
            return base.CanGoNext();
        }

        #endregion

        protected override void OnSelected()
        {
            if (SharedData.InspectionVersionNo != null)
            {
                // A new inner step is built only when none exists or the current one is the other
                // kind. For example, leaving and re-entering with the same InspectionVersionNo
                // keeps the existing step and its state.
                if (FindingWizardStepView == null || (!FindingWizardStepView.GetType().Equals(typeof(InspectionFindingWizardStepViewModel))))
                {
                    CleanUpFindingWizardStepView();
                    FindingWizardStepView = new InspectionFindingWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData);
                    (FindingWizardStepView as InspectionFindingWizardStepViewModel).FindingTypes = _findingTypes;
                }
                (FindingWizardStepView as InspectionFindingWizardStepViewModel).OnSelected();

            }
            else
            {
                // Same swap rule for the plain finding step: an inspection step left over from a
                // version-numbered selection is cleaned up and replaced.
                if (FindingWizardStepView == null || (!FindingWizardStepView.GetType().Equals(typeof(FindingWizardStepViewModel))))
                {
                    CleanUpFindingWizardStepView();

                    FindingWizardStepView = new FindingWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData);
                    (FindingWizardStepView as FindingWizardStepViewModel).FindingTypes = _findingTypes;
                }
                (FindingWizardStepView as FindingWizardStepViewModel).OnSelected();
            }
            // The base selection runs last, after the inner step has been created or reused and
            // selected.
            base.OnSelected();
        }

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

                // Cleared even when the type was not recognised and no Cleanup ran, so the next
                // OnSelected always builds a fresh inner step.
                FindingWizardStepView = null;
            }
        }

        #region Methods - Navigate

        private void NavigateVessel()
        {
            // Null, empty or whitespace ids skip navigation silently.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        private void NavigateComponentDetail()
        {
            // When VesselHeaderDetail is null, the menu item carries a null identifier and display
            // text.
            EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem item = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
            {
                Identifier = VesselHeaderDetail?.Id,
                DisplayText = VesselHeaderDetail?.Name,
                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.VesselComponent
            };

            // Opens the component editor using this step's ID, the defect header's PtrId, PgrId
            // and ParentComponentId, and the vessel menu item.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _defectAttribute.HeaderDetail.PtrId, _defectAttribute.HeaderDetail.PgrId, _defectAttribute.HeaderDetail.ParentComponentId, item, null, true, false, false);
        }

        #endregion

        public override void Cleanup()
        {
            // Clearing the cached commands drops their references to this instance's handlers.
            _navigateComponentDetailCommand = null;
            _navigateVesselCommand = null;

            // The inner step is owned here, so its Cleanup runs before the base cleanup.
            CleanUpFindingWizardStepView();

            base.Cleanup();
        }
        #endregion
    }
}
