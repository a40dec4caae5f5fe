/*
 * Holds the wizard step's bindable state: the hosted finding picker, defect and component details,
 * the system area path, the vessel header and the finding types. Each setter stores its value
 * through Set into a backing field declared in the other partial of this class. OnSelected and
 * Cleanup read and replace the picker, and NavigateComponentDetail reads the defect and vessel
 * header values.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard
{
    using System.Collections.Generic;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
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
    public partial class CommonLinkFindingWizardStepViewModel : WizardStepViewModel<CommonViewNavigationParameter>
    {

        /// <summary>
        /// Gets the Finding Wizard Step View.
        /// </summary>
        public BaseViewModel FindingWizardStepView
        {
            get => _findingWizardStepView;
            // Assigning here does not clean up the previous picker; OnSelected and Cleanup call
            // CleanUpFindingWizardStepView first for that.
            set => Set(() => FindingWizardStepView, ref _findingWizardStepView, value);
        }

        /// <summary>
        /// NavigateComponentDetail reads HeaderDetail from this value and throws when it is unset.
        /// </summary>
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

        /// <summary>
        /// Its Id and Name become the vessel context of the component navigation item, passing
        /// through as null when unset.
        /// </summary>
        public VesselPreviewViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set { this.Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Copied to a picker only when OnSelected creates one, so a later change does not reach an
        /// existing picker.
        /// </summary>
        public List<InspectionFindingTypeDetail> FindingTypes
        {
            get => _findingTypes;
            set => Set(() => FindingTypes, ref _findingTypes, value);
        }
    }
}
