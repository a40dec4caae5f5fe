/*
 * Holds the data for the "Report Forms" step of a defect work-report wizard: the vessel header,
 * system area path, component search result and defect detail, all passed in with the shared
 * work-order object. Properties raise change notifications through Set, so bound views update. A
 * lazily built command opens the planned-maintenance add-or-edit component screen for the defect's
 * component. Navigation checks defer to the base wizard step, and Cleanup releases the child view
 * models before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Contracts.Common;


namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectReportFormWizardStepViewModel : WizardStepViewModel<DefectReportWorkOrderViewModel>
    {
        #region ViewModel class members

        /// <summary>
        /// Copied from the shared object at construction; stays null when no shared object was
        /// given.
        /// </summary>
        string _vesselId;
        public UserMenuItem _selectedVessel;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        DefectDetail _defectAttribute;
        public DefectDetail DefectAttribute
        {
            get { return _defectAttribute; }
            set
            {
                Set(() => this.DefectAttribute, ref _defectAttribute, value);
            }
        }


        string _systemAreaPath;
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set
            {
                Set(() => this.SystemAreaPath, ref _systemAreaPath, value);
            }
        }

        ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set
            {
                Set(() => this.ComponentDetails, ref _componentDetails, value);
            }
        }

        #endregion
        #region -- Command Definition --
        RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand {
            // Created on first access and cached; after Cleanup clears the field, the next access
            // builds a new command.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }
        #endregion
        #region ViewModel Constructor functions
        /// <summary>
        /// Stores each argument through its property, so every assignment raises a change
        /// notification. Passes the step title, the refresh callback, the shared object and the
        /// number 3 to the base.
        /// </summary>
        public DefectReportFormWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, DefectReportWorkOrderViewModel sharedObject,
            VesselHeaderDetailViewModel vesselHeaderDetail, string systemAreaPath, ComponentSearchResponseViewModel componentDetails, DefectDetail defectAttribute,UserMenuItem selectedVessel)
            : base(context, "Report Forms", raiseCommandChangesAction, sharedObject, 3)
        {
            this.VesselHeaderDetail = vesselHeaderDetail;
            this.SystemAreaPath = systemAreaPath;
            this.ComponentDetails = componentDetails;
            this.DefectAttribute = defectAttribute;
            this._selectedVessel = selectedVessel;
            this.SharedData = this.SharedData;
            if (this.SharedData != null)
            {
                this._vesselId = this.SharedData.VesselId;
            }
        }
        /// <summary>
        /// Design-time constructor: it uses a design navigation context and passes no callback and
        /// no shared object, so SharedData, and with it the vessel id, stays unset.
        /// </summary>
        public DefectReportFormWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Report Forms", null, null, 3)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region ViewModel functions
        public override bool CanGoNext()
        {
            var result = base.CanGoNext();
            return result;
        }
        public override void GoNext()
        {
            base.GoNext();
        }

        void NavigateComponentDetail()
        {
            // Requires DefectAttribute and its HeaderDetail to be non-null. After Cleanup has
            // cleared DefectAttribute, running the command throws.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, DefectAttribute.HeaderDetail.PtrId, DefectAttribute.HeaderDetail.PgrId, DefectAttribute.HeaderDetail.ParentComponentId
                    , _selectedVessel, null, isDetailBackNavigation: true,isFromAddOrEdit: false, false);
        }
        public override void Cleanup()
        {
            // The header is cleaned through its field, so no change notification is raised for
            // VesselHeaderDetail. ComponentDetails is cleared through its property and does
            // notify.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }
            if (DefectAttribute != null)
            {
                // DefectAttribute is only released, not cleaned up.
                DefectAttribute = null;
            }
            _navigateComponentDetailCommand = null;
            // Called last, so the base cleanup runs only after this step's own references have
            // been released.
            base.Cleanup();
        }
        #endregion
    }

}
