/*
 * Runs a dialog that adds a new hazard or edits an existing one. Refresh reads the navigation
 * parameter and picks Add or Edit mode by whether a hazard came with it. It then builds
 * SharedObject, the editable HazardsDetailViewModel, either from a mapped copy of that hazard or
 * from a blank entity. SaveCommand is enabled only while SharedObject is dirty. Saving checks the
 * likelihood and severity fields, stamps the date and the current user, closes the dialog and
 * broadcasts SharedObject through Messenger. Whether _hazardEntity is null decides add versus edit
 * in Refresh, SaveHazardDetails and Save alike.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonMaintainerRA;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading.Tasks;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.MaintainerRA
{
    public partial class AddEditMaintainerAdditionalHazardDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The hazard handed in by navigation. Null means add mode and a value means edit mode, and
        /// it also picks the Messenger token suffix in Save.
        /// </summary>
        private MaintainerHazardDetailViewModel _hazardEntity = null;
        private string _jobId = null;
        /// <summary>
        /// Prefix of the Messenger token in Save, so only receivers registered for this parent get
        /// the result; for example parent "P1" with a new hazard sends on "P1HazardAdded".
        /// </summary>
        private string _parentId;

        #region Properties
        /// <summary>
        /// Holds the hazard as passed in. Edits are made on SharedObject, which wraps a separately
        /// built entity, not on this object.
        /// </summary>
        private MaintainerHazardDetailViewModel _additionalHazard;
        public MaintainerHazardDetailViewModel AdditionalHazard
        {
            get
            {
                return _additionalHazard;
            }
            set
            {
                Set(() => AdditionalHazard, ref _additionalHazard, value);
            }
        }

        /// <summary>
        /// The object the dialog edits. Its IsDirty gates SaveCommand, and it is the object sent to
        /// listeners after saving.
        /// </summary>
        private HazardsDetailViewModel _sharedObject;
        public HazardsDetailViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        /// <summary>
        /// Created on first access. CanSave is re-evaluated only when RaiseCommandChanges calls
        /// RaiseCanExecuteChanged.
        /// </summary>
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(SaveCommandExecution, CanSave));
            }
        }
        #endregion

        #region Constructor
        public AddEditMaintainerAdditionalHazardDialogViewModel()
            : base("Add Hazard",
                  "Add Hazard", null)
        {
        }
        #endregion

        #region Command Execution
        /// <summary>
        /// If the parameter is not a MarineMaintenanceParameter, the fields keep their earlier
        /// values, and SetHazardData still rebuilds SharedObject from them; on a first call that
        /// gives a blank add-mode hazard.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            MarineMaintenanceParameter navigationParam = parameter as MarineMaintenanceParameter;
            if (navigationParam != null)
            {
                _hazardEntity = navigationParam.SharedObject as MaintainerHazardDetailViewModel;
                _jobId = navigationParam.JobId;
                _parentId = navigationParam.ParentId;
                if (_hazardEntity == null)
                {
                    Title = "Add Hazard";
                    Description = "Add Hazard";
                }
                else
                {
                    Title = "Edit Hazard";
                    Description = "Edit Hazard";
                }
            }
            SetHazardData(_hazardEntity);
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Builds a new HazardsDetail entity from the view model's values so SharedObject can wrap
        /// it. Current and initial likelihood, severity and risk-factor fields are all filled from
        /// the passed hazard.
        /// </summary>
        private HazardsDetail MapHazardDetailEntity(MaintainerHazardDetailViewModel selectedHazard)
        {
            HazardsDetail hazardDetailEntity = new HazardsDetail();
            {
                //Hidden properties which are mapped are Consolidated below
                hazardDetailEntity.HazardActiveStatus = true;
                hazardDetailEntity.HazardConsequences = selectedHazard.Consequences;
                hazardDetailEntity.HazardControls = selectedHazard.Controls;
                hazardDetailEntity.HazardDescription = selectedHazard.Description;
                hazardDetailEntity.HazardLikelihoodDescription = selectedHazard.LikelihoodDescription;
                hazardDetailEntity.HazardLikelihoodId = selectedHazard.LikelihoodId;
                hazardDetailEntity.HazardInitialLikelihoodId = selectedHazard.LikelihoodId; //Initial risk should set only on Add
                hazardDetailEntity.HazardInitialSeverityId = selectedHazard.SeverityId; //Initial risk should set only on Add
                hazardDetailEntity.InitialRiskCount = selectedHazard.InitialRiskCount;
                hazardDetailEntity.HazardNo = selectedHazard.HazardNumber;
                hazardDetailEntity.HazardRiskFactor = selectedHazard.RiskFactorDescription;
                hazardDetailEntity.InitialHazardRiskFactor = selectedHazard.InitialRiskFactorDescription; //Initial risk should set only on Add
                hazardDetailEntity.HazardseverityDescription = selectedHazard.SeverityDescription;
                hazardDetailEntity.HazardSeverityId = selectedHazard.SeverityId;
                // A null reported date leaves the entity's ReportedDate at its default.
                if (selectedHazard.ReportedDate.HasValue)
                {
                    hazardDetailEntity.ReportedDate = selectedHazard.ReportedDate.Value;
                }
                hazardDetailEntity.RiskAssessmentHazardId = selectedHazard.RghId;
                hazardDetailEntity.RiskAssessmentVesselId = selectedHazard.RagId;
                hazardDetailEntity.RiskCount = selectedHazard.RiskCount;
            }
            return hazardDetailEntity;
        }

        /// <summary>
        /// Edits a copy of the given hazard, or a new hazard when none is given.
        /// </summary>
        private void SetHazardData(MaintainerHazardDetailViewModel selectedHazard)
        {
            AdditionalHazard = selectedHazard;
            SharedObject = selectedHazard != null
                ? new HazardsDetailViewModel(MapHazardDetailEntity(selectedHazard), NavigationContext)
                : new HazardsDetailViewModel(new HazardsDetail(), NavigationContext);
            // Needed so the Save button is re-checked against the newly built SharedObject.
            RaiseCommandChanges();
        }

        private void SaveCommandExecution()
        {
            // The task is discarded, so the command returns before the save completes.
            _ = SaveHazardDetails();
        }

        private bool CanSave()
        {
            return SharedObject != null && SharedObject.IsDirty;
        }
        #endregion

        private async Task SaveHazardDetails()
        {
            // Validate runs first; the explicit blank checks below then require all four
            // likelihood and severity values even when validation passes.
            if (SharedObject != null && SharedObject.Validate())
            {
                if (string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodId)
                    || string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodDescription)
                    || string.IsNullOrWhiteSpace(SharedObject.HazardSeverityId)
                    || string.IsNullOrWhiteSpace(SharedObject.HazardseverityDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                    return;
                }

                // The reported date is reset to today on every save, in both add and edit mode.
                SharedObject.ReportedDate = DateTime.Today;
                //Do the Save
                if (_hazardEntity == null)
                {
                    // Only new hazards are forced active and visible; edited hazards keep the
                    // mapped status.
                    SharedObject.HazardActiveStatus = true;
                    SharedObject.IsHazardVisible = true;
                }

                // The busy indicator wraps only the user lookup. A cancelled lookup is swallowed,
                // leaving _reportedBy null, so ReportedBy keeps its previous value and the save
                // still goes ahead.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                User _reportedBy = null;
                AddIsBusy();
                try
                {
                    _reportedBy = await VMService.UserSessionData.GetCurrentUser();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A user with a blank display name is treated like no user.
                if (_reportedBy != null && !string.IsNullOrWhiteSpace(_reportedBy.UserDisplayName))
                {
                    SharedObject.ReportedBy = _reportedBy.UserDisplayName;
                }

                // Reached only after validation and the blank checks both pass.
                Save();
            }
            else
            {
                // When validation fails, an alert appears only for blank likelihood or severity
                // values; any other failure returns without a message here.
                if (string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodId)
                    || string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodDescription)
                    || string.IsNullOrWhiteSpace(SharedObject.HazardSeverityId)
                    || string.IsNullOrWhiteSpace(SharedObject.HazardseverityDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the dirty flag and closes the dialog before notifying listeners, so receivers get
        /// the saved SharedObject after the dialog has closed.
        /// </summary>
        private void Save()
        {
            ClearIsDirty();
            CloseAfterSave();
            if (_hazardEntity == null)
            {
                // The token is the parent id plus a suffix; receivers must register with exactly
                // this string, or the message goes unheard.
                Messenger.Default.Send(SharedObject, _parentId + "HazardAdded");
            }
            else
            {
                Messenger.Default.Send(SharedObject, _parentId + "HazardEdited");
            }
        }
    }
}
